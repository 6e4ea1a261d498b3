using System;
using System.Collections.Generic;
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
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)] public delegate int Hint(string name, string value);
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)] delegate int AttachVirtual(int type, int naxes, int nbuttons, int nhats);
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)] delegate IntPtr Open(int deviceIndex);
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)] delegate int SetButton(IntPtr joystick, int button, byte value);
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)] delegate int SetAxis(IntPtr joystick, int axis, short value);

        static readonly IntPtr sdl = (IntPtr)typeof(Game).Assembly.GetType("Sdl").GetField("NativeLibrary").GetValue(null);
        static T Fn<T>(string name) { return Marshal.GetDelegateForFunctionPointer<T>(NativeLibrary.GetExport(sdl, name)); }
        public static readonly Hint SetHint = Fn<Hint>("SDL_SetHint");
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
    /// </summary>
    internal sealed class GameHarness : GameComponent
    {
        public readonly Game1 Game1;
        public readonly List<VirtualPad> Pads = new List<VirtualPad>();
        public readonly string SaveFolder;
        IEnumerator<Func<bool>> script;
        int waited;
        public int Frames;
        public bool Finished;

        GameHarness(Game1 game, string saveFolder) : base(game)
        {
            Game1 = game;
            SaveFolder = saveFolder;
        }

        /// <summary>
        /// Gives the program's statics what a fresh start has, then runs the script in a new game
        /// with the given number of pads. Returns whether the script ran to its end.
        /// </summary>
        public static GameHarness Run(Func<GameHarness, IEnumerable<Func<bool>>> script, int pads = 1, bool trial = true)
        {
            ResetStatics(trial);
            // Mesa's GLX crashes when SDL opens the display again after an earlier game's
            // SDL_Quit; through EGL one process can run one game after another. SDL_Quit clears
            // hints, so it is set before each game.
            VirtualPad.SetHint("SDL_VIDEO_X11_FORCE_EGL", "1");
            using (var game = new Game1())
            {
                var h = new GameHarness(game, StorageDevice.RootPath);
                for (int i = 0; i < pads; i++)
                    h.Pads.Add(new VirtualPad());
                h.script = script(h).GetEnumerator();
                game.Components.Add(h);
                game.Run();
                return h;
            }
        }

        public static void ResetStatics(bool trial)
        {
            Guide.IsTrialMode = trial;
            var gamers = typeof(SignedInGamerCollection).GetField("gamers", BindingFlags.NonPublic | BindingFlags.Instance);
            Array.Clear((Array)gamers.GetValue(Gamer.SignedInGamers));
            StorageDevice.RootPath = Path.Combine(Path.GetTempPath(), "rp2-tests-" + Guid.NewGuid().ToString("N"));
            GV.pictureCollName = 88;
            GV.NrOfPlayers = 2;
            GV.currentPlayer = 0;
            GV.killAllEnemy = false;
            GV.startLabel = true;
            GV.TotalGameTime = 0;
            MenuAbstract.closeDown = false;
            SoundControl.soundOn = true;
            SetStatic(typeof(MenuAbstract), "BeginShowStorageDeviceSelectorActive", 0);
            SetStatic(typeof(MenuAbstract), "gamer", null);
            SetStatic(typeof(MenuAbstract), "_dev", null);
            SetStatic(typeof(MenuAbstract), "loadDingTextCount", 0);
        }

        static void SetStatic(Type type, string name, object value)
        {
            var field = type.GetField(name, BindingFlags.NonPublic | BindingFlags.Static);
            field.SetValue(null, field.FieldType.IsEnum ? Enum.ToObject(field.FieldType, value) : value);
        }

        public override void Update(GameTime gameTime)
        {
            Frames++;
            if (script.Current != null && !script.Current())
            {
                if (++waited > 60 * 60)
                    throw new TimeoutException("script step timed out at frame " + Frames);
                return;
            }
            waited = 0;
            if (!script.MoveNext())
            {
                Finished = true;
                Game.Exit();
            }
        }

        // ---------------------------------------------------------------- what the game shows

        public MenuAbstract[] Menus
        {
            get { return (MenuAbstract[])typeof(Game1).GetField("menus", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Game1); }
        }

        public static T Field<T>(object o, string name)
        {
            for (var t = o.GetType(); t != null; t = t.BaseType)
            {
                var f = t.GetField(name, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance);
                if (f != null)
                    return (T)f.GetValue(o);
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
        public List<string> Texts
        {
            get
            {
                var queued = (List<FontStruct>)typeof(Robot_Platformer.Menus.TextWriter).GetField("textToWrite", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
                return queued.ConvertAll(t => t.text);
            }
        }

        // ---------------------------------------------------------------- steps

        /// <summary>
        /// Waits until the menu in the slot is active and takes input.
        /// </summary>
        public Func<bool> Shown(MENUTYPES slot)
        {
            return () => ActiveSlot == (int)slot && Field<bool>(Active, "visible");
        }

        public Func<bool> Wait(int frames)
        {
            int f = 0;
            return () => ++f >= frames;
        }

        /// <summary>
        /// Presses and releases a button, so edge-triggered menu presses see it once.
        /// </summary>
        public Func<bool> Tap(Buttons b, int pad = 0)
        {
            int f = 0;
            return () =>
            {
                f++;
                if (f == 1) Pads[pad].Set(b, true);
                if (f == 4) Pads[pad].Set(b, false);
                return f >= 7;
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
