using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Storage;
using Robot_Platformer.Helpers;
using Robot_Platformer.Menus;
using Robot_Platformer_2;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Robot_Platformer_2.Tests
{
    /// <summary>
    /// An SDL virtual gamepad, made on the SDL library that MonoGame itself loaded.
    /// </summary>
    internal sealed class VirtualPad
    {
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)] delegate int AttachVirtual(int type, int naxes, int nbuttons, int nhats);
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)] delegate IntPtr Open(int deviceIndex);
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)] delegate int SetButton(IntPtr joystick, int button, byte value);
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)] delegate int SetAxis(IntPtr joystick, int axis, short value);

        static readonly IntPtr sdl = (IntPtr)typeof(Game).Assembly.GetType("Sdl").GetField("NativeLibrary").GetValue(null);
        static T Fn<T>(string name) { return Marshal.GetDelegateForFunctionPointer<T>(NativeLibrary.GetExport(sdl, name)); }
        static readonly AttachVirtual attach = Fn<AttachVirtual>("SDL_JoystickAttachVirtual");
        static readonly Open open = Fn<Open>("SDL_JoystickOpen");
        static readonly SetButton setButton = Fn<SetButton>("SDL_JoystickSetVirtualButton");
        static readonly SetAxis setAxis = Fn<SetAxis>("SDL_JoystickSetVirtualAxis");

        // SDL game controller button and axis numbers.
        static readonly Dictionary<Buttons, int> button = new Dictionary<Buttons, int> {
            { Buttons.A, 0 }, { Buttons.B, 1 }, { Buttons.X, 2 }, { Buttons.Y, 3 }, { Buttons.Back, 4 }, { Buttons.Start, 6 },
            { Buttons.DPadUp, 11 }, { Buttons.DPadDown, 12 }, { Buttons.DPadLeft, 13 }, { Buttons.DPadRight, 14 } };
        public const int LeftX = 0, LeftY = 1, TriggerLeft = 4, TriggerRight = 5;

        readonly IntPtr joystick;

        public VirtualPad()
        {
            int device = attach(1, 6, 15, 0);
            Assert.True(device >= 0, "SDL_JoystickAttachVirtual failed");
            joystick = open(device);
        }

        public void Set(Buttons b, bool down) { setButton(joystick, button[b], (byte)(down ? 1 : 0)); }
        public void Axis(int axis, short value) { setAxis(joystick, axis, value); }
    }

    /// <summary>
    /// Starts Game1 as Program does and runs a script in it, one step a frame. The script yields
    /// conditions; each is asked once a frame until it holds, within a frame budget.
    /// Each game runs in a process of its own, as the program does: Mesa cannot open a second
    /// SDL window in a process after the first one's SDL_Quit, and the program's statics start
    /// fresh.
    /// </summary>
    internal sealed class GameHarness : GameComponent
    {
        public readonly Game1 Game1;
        public readonly List<VirtualPad> Pads = new List<VirtualPad>();
        IEnumerator<Func<bool>> script;
        int waited;
        int frames;
        public bool Finished;
        Exception failure;

        GameHarness(Game1 game) : base(game)
        {
            Game1 = game;
        }

        /// <summary>
        /// Runs the script (a static method of the type, taking the harness) in a new game
        /// process with the given number of pads, in trial or in the full game (the test's own
        /// call), saving under the given folder. Returns whether the script ran to its end.
        /// </summary>
        public static bool Run(Type type, string script, int pads = 1, bool trial = true, string saveFolder = null)
        {
            var start = new ProcessStartInfo("dotnet") { RedirectStandardOutput = true, RedirectStandardError = true };
            foreach (var arg in new[] { typeof(GameHarness).Assembly.Location, type.FullName, script, pads.ToString(), trial.ToString(),
                                        saveFolder ?? NewSaveFolder() })
                start.ArgumentList.Add(arg);
            using (var process = Process.Start(start))
            {
                var error = process.StandardError.ReadToEndAsync();
                string output = process.StandardOutput.ReadToEnd();
                Assert.True(process.WaitForExit(5 * 60 * 1000), "the game did not end");
                Assert.True(process.ExitCode == 0, output + error.Result);
                return output.Contains("script finished");
            }
        }

        public static string NewSaveFolder()
        {
            return Path.Combine(Path.GetTempPath(), "rp2-tests-" + Guid.NewGuid().ToString("N"));
        }

        /// <summary>
        /// The game process: type, script, pads, trial, save folder.
        /// </summary>
        public static int Main(string[] args)
        {
            Guide.IsTrialMode = bool.Parse(args[3]);
            StorageDevice.RootPath = args[4];
            var method = typeof(GameHarness).Assembly.GetType(args[0]).GetMethod(args[1], BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Static);
            try
            {
                using (var game = new Game1())
                {
                    var h = new GameHarness(game);
                    for (int i = 0; i < int.Parse(args[2]); i++)
                        h.Pads.Add(new VirtualPad());
                    h.script = ((IEnumerable<Func<bool>>)method.Invoke(null, new object[] { h })).GetEnumerator();
                    game.Components.Add(h);
                    game.Run();
                    if (h.failure != null)
                        System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(h.failure).Throw();
                    Console.WriteLine(h.Finished ? "script finished" : "game ended before the script");
                    return 0;
                }
            }
            catch (Exception e)
            {
                Console.WriteLine(e);
                return 1;
            }
        }

        public override void Update(GameTime gameTime)
        {
            frames++;
            try
            {
                if (script.Current != null && !script.Current())
                {
                    if (++waited > 60 * 60)
                        throw new TimeoutException("script step timed out at frame " + frames + " in slot " + ActiveSlot);
                    return;
                }
                waited = 0;
                if (script.MoveNext())
                    return;
                Finished = true;
            }
            catch (Exception e)
            {
                // The game is closed as usual; Run rethrows once it has.
                failure = e;
            }
            Game.Exit();
        }

        // ---------------------------------------------------------------- what the game shows

        public MenuAbstract[] Menus
        {
            get { return (MenuAbstract[])typeof(Game1).GetField("menus", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Game1); }
        }

        /// <summary>
        /// A field of the object, or a static field when o is a Type.
        /// </summary>
        public static T Field<T>(object o, string name)
        {
            var type = o as Type;
            for (var t = type ?? o.GetType(); t != null; t = t.BaseType)
            {
                var f = t.GetField(name, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static);
                if (f != null)
                    return (T)f.GetValue(type == null ? o : null);
            }
            throw new MissingFieldException(o.GetType().Name, name);
        }

        /// <summary>
        /// The slot of the one active menu, or -1.
        /// </summary>
        public int ActiveSlot
        {
            get
            {
                var menus = Menus;
                int slot = -1;
                for (int i = 0; menus != null && i < menus.Length; i++)
                    if (Field<bool>(menus[i], "active"))
                    {
                        Assert.Equal(-1, slot);
                        slot = i;
                    }
                return slot;
            }
        }

        public MenuAbstract Active { get { return Menus[ActiveSlot]; } }

        public string[] MenuText { get { return Field<string[]>(Active, "menusText"); } }

        /// <summary>
        /// The texts queued for this frame's draw.
        /// </summary>
        public List<string> Texts { get { return TextsNow(); } }

        public static List<string> TextsNow()
        {
            return Field<List<FontStruct>>(typeof(Robot_Platformer.Menus.TextWriter), "textToWrite").ConvertAll(t => t.text);
        }

        // ---------------------------------------------------------------- steps

        /// <summary>
        /// Waits until the menu in the slot is active and takes input (the play screen takes it as
        /// soon as it is active).
        /// </summary>
        public Func<bool> Shown(MENUTYPES slot)
        {
            return () => ActiveSlot == (int)slot && (slot == MENUTYPES.PLAYGAME || Field<bool>(Active, "visible"));
        }

        public Func<bool> Wait(int frames)
        {
            int f = 0;
            return () => ++f >= frames;
        }

        /// <summary>
        /// Sets a button and waits until the game reads it so: the pad state changes only once a
        /// tick, and a busy machine runs several updates in one tick.
        /// </summary>
        public Func<bool> Press(Buttons b, bool down = true, int pad = 0)
        {
            return () =>
            {
                Pads[pad].Set(b, down);
                return GamePad.GetState((PlayerIndex)pad).IsButtonDown(b) == down;
            };
        }

        /// <summary>
        /// Holds a button until the game has read it down and a frame more, so the menus' edge
        /// tests (which run before the input manager reads the pads) see it once, then releases
        /// it until the game reads it up.
        /// </summary>
        public Func<bool> Tap(Buttons b, int pad = 0)
        {
            Func<bool> press = Press(b, true, pad), release = Press(b, false, pad);
            int seen = 0;
            return () =>
            {
                if (seen < 2)
                {
                    if (press()) seen++;
                    return false;
                }
                return release();
            };
        }

        /// <summary>
        /// The steps from a fresh start to the main menu: loading, then Start on the title.
        /// </summary>
        public IEnumerable<Func<bool>> ToMainMenu()
        {
            yield return Shown(MENUTYPES.START);
            yield return Tap(Buttons.Start);
            yield return Shown(MENUTYPES.MAIN);
        }

        /// <summary>
        /// From a fresh start through the main menu entry (New game or Load game), signing in on
        /// the first press, to the players menu.
        /// </summary>
        public IEnumerable<Func<bool>> ToPlayersMenu(int entry)
        {
            foreach (var step in ToMainMenu()) yield return step;
            foreach (var step in Choose(entry)) yield return step;
            yield return Tap(Buttons.A);
            yield return Shown(MENUTYPES.NROFPLAYERS);
        }

        /// <summary>
        /// Moves the selection of the active menu to the entry, then presses A.
        /// </summary>
        public IEnumerable<Func<bool>> Choose(int entry)
        {
            while (Active.currentSelected > entry)
                yield return Tap(Buttons.DPadUp);
            while (Active.currentSelected < entry)
                yield return Tap(Buttons.DPadDown);
            yield return Tap(Buttons.A);
        }
    }
}
