using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

using Robot_Platformer.Helpers;
using Robot_Platformer.Menus;
namespace Robot_Platformer_2
{
    /// <summary>
    /// This is the main type for your game
    /// </summary>
    public class Game1 : Game
    {
        /// <summary>
        /// Created in the constructor because XNA needs the graphics device manager before
        /// Initialize runs.
        /// </summary>
        private GraphicsDeviceManager graphics;
        private SpriteBatch spriteBatch;

        //-------------------

        private InputManager im;
        private MenuAbstract[] menus;


        public Game1()
            : base()
        {
            graphics = new GraphicsDeviceManager(this);
            Content.RootDirectory = "Content";
        }

        /// <summary>
        /// Allows the game to perform any initialization it needs to before starting to run.
        /// This is where it can query for any required services and load any non-graphic
        /// related content.  Calling base.Initialize will enumerate through any components
        /// and initialize them as well.
        /// </summary>
        protected override void Initialize()
        {
            // Gamer services must be registered before base.Initialize so that Guide and
            // SignedInGamer calls in the menus work.
            Components.Add(new GamerServicesComponent(this));

            // Change the dimension
            graphics.PreferredBackBufferWidth = 1280;
            graphics.PreferredBackBufferHeight = 720;
            // ApplyChanges resizes the back buffer to 1280x720 now, before LoadContent reads the
            // viewport size.
            graphics.ApplyChanges();
            base.Initialize();
        }

        /// <summary>
        /// LoadContent will be called once per game and is the place to load
        /// all of your content.
        /// </summary>
        protected override void LoadContent()
        {
            // Create a new SpriteBatch, which can be used to draw textures.
            spriteBatch = new SpriteBatch(GraphicsDevice);
            // Saved after the back buffer is sized, so it holds the full 1280x720 viewport.
            GV.defaultVP = graphics.GraphicsDevice.Viewport;

            GM.Init();

            TextWriter.Load(Content, new Vector2(spriteBatch.GraphicsDevice.Viewport.Width, spriteBatch.GraphicsDevice.Viewport.Height));

            // Menus reach each other through these slots, one for each MENUTYPES value.
            menus = new MenuAbstract[(int)MENUTYPES.total];
            menus[(int)MENUTYPES.INTRO] = new MenuIntroLoad();
            menus[(int)MENUTYPES.START] = new MenuStart();
            menus[(int)MENUTYPES.MAIN] = new MenuMain();
            menus[(int)MENUTYPES.NROFPLAYERS] = new MenuNrOfPlayers();
            menus[(int)MENUTYPES.PLAYGAME] = new MenuPlayGame();
            menus[(int)MENUTYPES.OPTION] = new MenuOption();
            menus[(int)MENUTYPES.EXIT] = new MenuExit();
            menus[(int)MENUTYPES.CREDITS] = new MenuCredit();
            menus[(int)MENUTYPES.CONTROL] = new MenuControl();
            menus[(int)MENUTYPES.PAUSE_TOMAINMENU] = new MenuPause();

            // Only the intro menu starts active; every other menu waits until another menu sets
            // its Active flag.
            menus[(int)MENUTYPES.INTRO].Active = true;

            im = new InputManager();
        }

        /// <summary>
        /// UnloadContent will be called once per game and is the place to unload
        /// all content.
        /// </summary>
        protected override void UnloadContent()
        {
            GT.UnLoad();
            menus = null;
            MenuAbstract.Unload();

            TextWriter.UnLoad();
            SoundControl.UnLoad();
        }

        /// <summary>
        /// Allows the game to run logic such as updating the world,
        /// checking for collisions, gathering input, and playing audio.
        /// </summary>
        /// <param name="gameTime">Provides a snapshot of timing values.</param>
        protected override void Update(GameTime gameTime)
        {
            GV.gametime = gameTime;
            // Running total in milliseconds, used by particles to time their frame changes.
            GV.TotalGameTime += (float)gameTime.ElapsedGameTime.TotalMilliseconds;

            // Menus and input update only while the window has focus, so a game in the background
            // does not react to input.
            if (IsActive)
            {
                // Call the update in all the menus...
                for (int i = 0; i < menus.Length; i++)
                    menus[i].Update(ref menus, ref im, graphics, Content);

                if (im != null)
                    im.Update();

                // UnloadContent sets menus to null, so Exit must come right after it within the
                // same update.
                if (MenuAbstract.closeDown == true)
                {
                    UnloadContent();
                    this.Exit();
                }
            }
            // Sound keeps updating even while the window is out of focus.
            SoundControl.Update();
            base.Update(gameTime);
        }

        /// <summary>
        /// This is called when the game should draw itself.
        /// </summary>
        /// <param name="gameTime">Provides a snapshot of timing values.</param>
        protected override void Draw(GameTime gameTime)
        {
            // Every menu's Draw is called, and only the active one clears the screen and draws.
            for (int i = 0; i < menus.Length; i++)
                menus[i].Draw(graphics, spriteBatch);
            
            base.Draw(gameTime);
        }
    }
}
