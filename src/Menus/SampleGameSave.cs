using System;
using System.IO;
using Microsoft.Xna.Framework.Storage;

namespace Robot_Platformer.Menus
{
    /// <summary>
    /// Holds the player's level progress and reads and writes it as a one-line .sav file named
    /// after the gamer.
    /// </summary>
    public class SampleGameSave
    {
        int level;

        public int Level
        {
            get { return level; }
            set { level = value; }
        }

        public SampleGameSave()
        {
        }

        public void Initialize()
        {
            // Resets the shared level index along with this object so a fresh save and the running
            // game agree on level 0.
            Robot_Platformer.Helpers.GV.pictureCollName = 0;
            Level = 0;
        }

        /// <summary>
        /// Blocks the calling thread until the container opens, so the frame stalls during the
        /// write.
        /// </summary>
        public void SaveGame(StorageDevice storage, string myName)
        {
            // Open a storage container.
            IAsyncResult result = storage.BeginOpenContainer("Robot_Platformer_2",null,null);

            // Wait for the WaitHandle to become signaled.
            result.AsyncWaitHandle.WaitOne();

            StorageContainer container = storage.EndOpenContainer(result);

            // Close the wait handle.
            result.AsyncWaitHandle.Close();

            // Add the extension to our file name.
            string NewName = myName + ".sav";


            // CreateFile replaces any existing file of that name, so saving always overwrites the
            // gamer's previous progress.
            using (StreamWriter tw = new StreamWriter(container.CreateFile(NewName)))
            {
                // The file format is a single line holding the level as decimal text; LoadGame
                // parses it back with Convert.ToInt32.
                tw.WriteLine(Level.ToString());
            }

            // Dispose the container, to commit changes.
            container.Dispose();
        }
        /// <summary>
        /// Returns true only when a file named after the gamer exists in the container; it opens
        /// and disposes the container itself.
        /// </summary>
        public static bool IsThereASaveGame(StorageDevice storage, string myName)
        {
            string NewName = myName + ".sav";
            bool haveSave = false;
            // Open a storage container.
            IAsyncResult result = storage.BeginOpenContainer("Robot_Platformer_2", null, null);

            // Wait for the WaitHandle to become signaled.
            result.AsyncWaitHandle.WaitOne();

            StorageContainer container = storage.EndOpenContainer(result);

            // Close the wait handle.
            result.AsyncWaitHandle.Close();

            //if there is a file whit subscribers name in the container
            if (container.FileExists(NewName))
                haveSave = true;

            // Dispose the container.
            container.Dispose();
            return haveSave;
        }

        /// <summary>
        /// OpenFile with FileMode.Open throws if the file is missing, so callers check
        /// IsThereASaveGame first.
        /// </summary>
        static public SampleGameSave LoadGame(StorageDevice storage, string myName)
        {
            SampleGameSave saveGame = new SampleGameSave();

            // Open a storage container.
            IAsyncResult result = storage.BeginOpenContainer("Robot_Platformer_2", null, null);

            // Wait for the WaitHandle to become signaled.
            result.AsyncWaitHandle.WaitOne();

            StorageContainer container = storage.EndOpenContainer(result);

            // Close the wait handle.
            result.AsyncWaitHandle.Close();

            // Add the extension to our file name.
            string NewName = myName + ".sav";

            // Open the file.
            Stream stream = container.OpenFile(NewName, FileMode.Open);
            StreamReader stm = new StreamReader(stream);


            // An empty file skips the loop, and the returned object keeps Level at 0.
            try
            {
                // Read all data into memory.
                while (stm.Peek() >= 0)
                {
                    string text = stm.ReadLine();
                    // Each line overwrites Level, so only the last line counts. Text that is not a
                    // number throws FormatException.
                    saveGame.Level = Convert.ToInt32(text);
                }

            }
            finally
            {
                // Close the file.
                stm.Close();
            }
            stream.Close();

            // Dispose the container.
            container.Dispose();

            return saveGame;
        }
    }
}
