/*
 * Shows a loading screen with a countdown, rotating tips and a fading logo while content loads on
 * a background thread. The first active Update loads sound and GT content on the game thread, then
 * starts a worker that every 33 ms does one step: shared menu content first, then GT.LoadStep for
 * steps 0 to 99, then it sets init. loadCount is the state both threads share; Update reads it for
 * the countdown and Draw for the logo animation. Once init is set and the menu is visible, Update
 * signals the worker, waits for it to end and activates the START menu.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

using System.Threading;


using Robot_Platformer.Helpers;

namespace Robot_Platformer.Menus
{
    class MenuIntroLoad : MenuAbstract
    {
        private ContentManager content;
        private GraphicsDevice graphics; 
        /// <summary>
        /// Null until the first active Update, which checks this before creating and starting the
        /// worker.
        /// </summary>
        private Thread backgroundThread;
        /// <summary>
        /// Unsignalled while loading; setting it makes the worker's WaitOne return true and ends
        /// its loop.
        /// </summary>
        private EventWaitHandle backgroundThreadExit;

        // initial texts
        private string[] facts = new string[]{
              "               This game saves data at certain point\n  do not switch off the power or remove the hhd when playing"
            , "\n                 Jump om top of the enemies to hit them"
            , "\n             Hang in the air by keep pressing the A-button"
            , "\n                     Jump by pressing on the A-button"
            , "\n Move to the sides by pressing the left thumbStick or the dpad"
            , "\n                                  Jump on clouds"
            , "\n              Shoot by pressing the shoulders or triggers"
            , "            Some enemies have shield and can only get hit\n                         if the player jump on them"
            , "                   The puzzle is a problem or enigma\n                 that tests the ingenuity of the solver"
            , "\n         A bullet is a projectile propelled by a sling or robot"
            , "                            Being a 'good sport\n involves being a 'good winner' as well as being a 'good loser'"
            , "             A robot is an automatically guided machine,\n                          able to do tasks on its own"
            , "\n        A slingshot is a small hand-powered projectile weapon"
            , "               The flame is the visible portion of the fire\n                      and consists of glowing hot gases"
            , "\n                          The end door is a spiral"
            , "\n                  Don't stop yourself from feeling the joy"
            , "\n                  If the level is dark your energy is low"
            , "\n                 Pick up a heart for restoring your energy"
            , "\n                    The characters is animated drawings"
            , "\n                            Do NOT trust the robots"
            , "                        The wall is a solid structure\n     that usually defines and sometimes protects an area"
            , "\n                              If you die - try again"
            , "\n                                 Stay on the white"
            , "\n An enemy is a robot who hates or dislikes the main character"
        
        };
        /// <summary>
        /// Whole-second game time at which the next tip is picked.
        /// </summary>
        private int timeToChangeText = 0;
        /// <summary>
        /// Index into facts of the tip on screen; starts at the first entry.
        /// </summary>
        private int currentText = 0;

        /// <summary>
        /// Set by the worker once loadCount reaches 100; Update reads it to end the screen.
        /// </summary>
        private  bool init = false;
        /// <summary>
        /// Written only by the worker and read each frame by Update and Draw, so it is volatile to
        /// make each read see the latest step.
        /// </summary>
        private  volatile int loadCount = -1;
        /// <summary>
        /// Cleared once the worker has started, so the setup in Update runs once.
        /// </summary>
        private bool initThread = true;

        /// <summary>
        /// Eased value whose Y is the spacing between logo copies in Draw; starting at 380 spreads
        /// the copies wide at first.
        /// </summary>
        private Vector2 pos = new Vector2(0, 380);
        private Vector2 prePos = new Vector2(0, 380);


        public MenuIntroLoad()
            : base(MENUTYPES.START)
        {
            // No menu entries: this screen shows only text and the logo.
            this.menusText = new string[] {};
        }
        public override void Load(GraphicsDeviceManager graphics, ref InputManager im)
        {
          
        }

        private void BackgroundWorkerThread()
        {
            // WaitOne returns false on each 33 ms timeout, so one step runs per tick until the
            // exit event is set. After init becomes true the loop keeps idling until then.
            while ((!backgroundThreadExit.WaitOne(33)))
            {
                if (!init)
                {
                    // -1 means the shared menu content still has to load; 0..99 are the hundred
                    // GT.LoadStep calls; 100 marks loading done.
                    if (loadCount == -1)
                    {
                        MenuAbstract.Load(content);
                        loadCount++;
                    }
                    else if (loadCount == 100)
                    {
                        init = true;
                    }
                    else
                    {
                        GT.LoadStep(content, loadCount);
                        loadCount++;
                    }
                }
            }
        }

        public override void Update(ref MenuAbstract[] menus, ref InputManager im, GraphicsDeviceManager graphics, ContentManager content)
        {
            if (active == true)
            {
                // sets up thread
                if (initThread == true && backgroundThread == null)
                {
                    // The first tip stays about 8 seconds.
                    timeToChangeText = (int)GV.gametime.TotalGameTime.TotalSeconds + 8;
                    // The content manager is kept for the worker, which uses it for every load
                    // step.
                    this.content = content;
                    this.graphics = graphics.GraphicsDevice;
                    SoundControl.Load(content);
                    // Runs on the game thread before the worker starts; Draw shows the logo only
                    // once GT.logo is not null.
                    GT.Load(content);

                    // A background thread, so closing the game while it loads ends the process.
                    backgroundThread = new System.Threading.Thread(BackgroundWorkerThread) { IsBackground = true };
                    backgroundThreadExit = new ManualResetEvent(false);
                    backgroundThread.Start();

                    initThread = false;
                }

                // text
                TextWriter.AddText("Load-countdown To Start: " + ((int)Math.Floor(101f - (loadCount + 1))).ToString(), new Vector2(220f, -200f), Color.Black);

                // facts
                TextWriter.AddText(facts[currentText], new Vector2(50, 370), Color.Black);
               
                // Tips change once whole seconds pass the target: the first after about 8 seconds,
                // then every 6.
                if (timeToChangeText < (int)GV.gametime.TotalGameTime.TotalSeconds)
                {
                    timeToChangeText = (int)GV.gametime.TotalGameTime.TotalSeconds + 6;
                    // Next(Length - 1) + 1 picks indexes 1 to Length - 1, so the first tip is
                    // never picked here.
                    currentText = GM.random.Next(facts.Length - 1) + 1;
                }

                if (visible == true)
                {
                    // The handoff waits for visible; until then goActiveAndVisual runs each
                    // update. Set followed by Join lets the worker leave its loop and finish
                    // before the START menu becomes active, so no load step is still running.
                    if (init == true)
                    {
                        if (backgroundThread != null)
                        {
                            // this signals the loader thread that it needs to shut down
                            backgroundThreadExit.Set();
                            backgroundThread.Join();
                        }
                        active = false;
                        visible = false;
                        menus[(int)MENUTYPES.START].Active = true;
                    }
                }
                else
                {
                    goActiveAndVisual();
                }
            }
        }
        public override void Draw(GraphicsDeviceManager graphics, SpriteBatch spriteBatch)
        {
            if (active == true)
            {
                graphics.GraphicsDevice.Clear(Color.White);
                spriteBatch.Begin();

                if (GT.logo != null)
                {
                    int posX = 600;
                    int posY = 350;

                    // baseT counts down with loading: 101 before the menu content loads and 0
                    // after the last step.
                    int baseT = 100 - loadCount;
                    Color col = Color.White;
                    // Alpha of the side copies: at baseT 101 it is 255 * 66 / 350, about 48, and
                    // it reaches 0 once baseT is 35 or lower, that is from loadCount 65 on.
                    col.A = (byte)(255 * Math.Max((baseT - 35) / 350f, 0f));

                    prePos = pos;
                    // Each draw moves pos a fiftieth of the way toward (0, baseT), so the spacing
                    // eases down from 380 toward the remaining step count instead of jumping.
                    pos += (new Vector2(0, baseT) - prePos) / 50;

                    // Six copies sit at 1, 2 and 3 times this spacing on each side of X 600, and
                    // the untinted centre copy is drawn last, on top. E.g. offset 30 puts copies
                    // at X 510, 540, 570, 630, 660 and 690.
                    int offset = (int)pos.Y;


                    spriteBatch.Draw(GT.logo, new Rectangle(posX + 3 * offset, posY, GT.logo.Width, GT.logo.Height), col);
                    spriteBatch.Draw(GT.logo, new Rectangle(posX - 3 * offset, posY, GT.logo.Width, GT.logo.Height), col);
                    spriteBatch.Draw(GT.logo, new Rectangle(posX + 2 * offset, posY, GT.logo.Width, GT.logo.Height), col);
                    spriteBatch.Draw(GT.logo, new Rectangle(posX - 2 * offset, posY, GT.logo.Width, GT.logo.Height), col);
                    spriteBatch.Draw(GT.logo, new Rectangle(posX + 1 * offset, posY, GT.logo.Width, GT.logo.Height), col);
                    spriteBatch.Draw(GT.logo, new Rectangle(posX - 1 * offset, posY, GT.logo.Width, GT.logo.Height), col);
                    spriteBatch.Draw(GT.logo, new Rectangle(posX, posY, GT.logo.Width, GT.logo.Height), Color.White);
                    
                }


                spriteBatch.End();

                // Queued text is drawn after this batch has ended, so it lands over the logo.
                TextWriter.DrawText(spriteBatch);
            }
        }
    }
}
