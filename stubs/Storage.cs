// Small working replacement for Microsoft.Xna.Framework.Storage, which MonoGame does not have
// and no registry serves. A storage device is a save folder on this machine's disk (RootPath),
// and a container is a folder of its name under it.
using System;
using System.IO;
using System.Threading;

namespace Microsoft.Xna.Framework.Storage
{
    public sealed class StorageDevice
    {
        /// <summary>
        /// The save folder the selector picks. Tests point it at a temporary folder.
        /// </summary>
        public static string RootPath = Path.Combine(
            Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData,
                Environment.SpecialFolderOption.Create), "Robot_Platformer_2", "Saves");

        private readonly string path;

        private StorageDevice(string path)
        {
            this.path = path;
        }

        public bool IsConnected
        {
            get
            {
                try
                {
                    Directory.CreateDirectory(path);
                    return true;
                }
                catch (IOException) { return false; }
                catch (UnauthorizedAccessException) { return false; }
            }
        }

        /// <summary>
        /// Picks the save folder. As on the console, where the selector closes on a later
        /// frame, the callback runs on another thread once this call has returned.
        /// </summary>
        public static IAsyncResult BeginShowSelector(AsyncCallback callback, object state)
        {
            var result = new StorageResult(state, new StorageDevice(RootPath));
            new Thread(() =>
            {
                Thread.Sleep(50);
                result.Complete(callback);
            }) { IsBackground = true }.Start();
            return result;
        }

        public static StorageDevice EndShowSelector(IAsyncResult result)
        {
            return (StorageDevice)((StorageResult)result).Value;
        }

        public IAsyncResult BeginOpenContainer(string displayName, AsyncCallback callback, object state)
        {
            string folder = Path.Combine(path, displayName);
            Directory.CreateDirectory(folder);
            var result = new StorageResult(state, new StorageContainer(folder));
            result.Complete(callback);
            return result;
        }

        public StorageContainer EndOpenContainer(IAsyncResult result)
        {
            return (StorageContainer)((StorageResult)result).Value;
        }

        private sealed class StorageResult : IAsyncResult
        {
            private readonly ManualResetEvent done = new ManualResetEvent(false);

            public StorageResult(object state, object value)
            {
                AsyncState = state;
                Value = value;
            }

            public object Value { get; private set; }
            public object AsyncState { get; private set; }
            public WaitHandle AsyncWaitHandle { get { return done; } }
            public bool CompletedSynchronously { get { return false; } }
            public bool IsCompleted { get; private set; }

            public void Complete(AsyncCallback callback)
            {
                IsCompleted = true;
                done.Set();
                if (callback != null)
                    callback(this);
            }
        }
    }

    public sealed class StorageContainer : IDisposable
    {
        private readonly string folder;

        internal StorageContainer(string folder)
        {
            this.folder = folder;
        }

        public Stream CreateFile(string file)
        {
            return File.Create(Path.Combine(folder, file));
        }

        public bool FileExists(string file)
        {
            return File.Exists(Path.Combine(folder, file));
        }

        public Stream OpenFile(string file, FileMode fileMode)
        {
            return File.Open(Path.Combine(folder, file), fileMode);
        }

        public void Dispose() { }
    }
}
