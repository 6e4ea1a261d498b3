/*
 * Base for menu screens. A menu is switched on through Active, which restarts a 50-step slide-in;
 * goActiveAndVisual runs that slide and fade and sets visible when done, and subclasses handle
 * input only after that. MakeMenu reloads the subclass's text and queues each line with
 * TextWriter, highlighting the current selection. Static members hold state shared by every menu:
 * the two text colors, the background picture, the storage device and its selection state, and the
 * close-down flag.
 */
using System;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Storage;
using Robot_Platformer.Helpers;

namespace Robot_Platformer.Menus
{
    abstract class MenuAbstract
    {
        protected enum storageDeviceState { NOT_CONNECTED_YET = 0, IS_CONNECTING = 1, CONNECTED = 2 };
        public static bool closeDown = false;
        /// <summary>
        /// Static, so the fade applied by one menu's slide-in changes these colors for every menu.
        /// </summary>
        protected static Color select = Color.Red;
        protected static Color notSelect = Color.Black;
        private const int counterMax = 50;
        private static string fileName = "background";
        protected static storageDeviceState BeginShowStorageDeviceSelectorActive = storageDeviceState.NOT_CONNECTED_YET;
        protected string[] menusText;
        protected static string loadingText;
        private static Texture2D pic;
        protected Vector2 moveVec;
        protected MENUTYPES menuType;
        private static int loadDingTextCount = 0;

        protected static SignedInGamer gamer;
        protected static StorageDevice _dev;

        // 1 Time load, Setting variables, so not soo often texture and other data loading!
        public abstract void Load(GraphicsDeviceManager graphics, ref InputManager im);
        
        // Updating all KeyInput and Menu changes
        public abstract void Update(ref MenuAbstract[] menus, ref InputManager im, GraphicsDeviceManager graphics, ContentManager content);
        
        // Drawing the menu, or nothing if not active
        public abstract void Draw(GraphicsDeviceManager graphics, SpriteBatch spriteBatch);

        public bool Visible { set { this.visible = value; } }

        // Sets the menu active and restarts its slide-in.
        // Controling also by visible, so its vector moving, and get activation when visible...
        public bool Active  
        {
            // Any assignment, true or false, moves the menu back off-screen and restarts the
            // countdown, but visible is left as it was.
            set 
            {
                moveVec = new Vector2(-1000, 0);
                counter = counterMax;
                this.active = value; 
            }
        }
        public MENUTYPES MenuType { get { return menuType; } }

        // Control booleans
        protected bool visible = false;
        protected bool active = false;

        public int currentSelected = 0;

        int counter = 0;

        public MenuAbstract(MENUTYPES menuType)
        {
            moveVec = new Vector2(-1000, 0);
            this.visible = false;
            this.active = false;
            
            this.menuType = menuType;

            Loadingtext();
        }

        /// <summary>
        /// Select a StorageDevice to save game data on the hard drive.
        /// </summary>
        protected void StorageDeviceSelectorCallback(IAsyncResult result)
        {
            // A null or unfinished result puts the state back to NOT_CONNECTED_YET; otherwise the
            // chosen device is kept in the shared _dev.
            if (result == null || !result.IsCompleted)
            {
                BeginShowStorageDeviceSelectorActive = storageDeviceState.NOT_CONNECTED_YET;
                return;
            }

            _dev = StorageDevice.EndShowSelector(result);
            BeginShowStorageDeviceSelectorActive = storageDeviceState.CONNECTED;
        }


        protected static void Loadingtext()
        {
            loadingText = "Saving gameData - Do not turn off your XBOX console now..!";
        }

        protected static void DrawLoadsingText()
        {
            // MakeMenu counts this down once per call, so the saving message shows for the next
            // 100 calls.
            loadDingTextCount = 100;
        }

        protected void goActiveAndVisual()
        {
            if (counter > 0)
            {
                // Alpha rises as counter falls: at 50 it is 155, at 25 it is 205 and at 1 it is
                // 253. Over the 50 steps moveVec.X gains 20 each, taking the text from -1000 to 0.
                byte alpha = (byte)(100 * (1 - ((float)counter / counterMax)) + 155);
                select.A = alpha;
                notSelect.A = alpha;
                counter--;
                moveVec.X += 20;
            }
            else
            {
                
                this.visible = true;
            }
        }

        protected void MakeMenu(GraphicsDeviceManager graphics, ref InputManager im) 
        {
            // The subclass Load runs on every call, so the menu text is rebuilt each frame and
            // reflects current state.
            this.Load(graphics, ref im);

            // Lines are spaced by TextWriter.between from moveVec, and the selected one sits 10
            // pixels further right in the select color.
            for (int i = 0; i < menusText.Length; i++ )
                if (i == currentSelected)
                    TextWriter.AddText(menusText[i], (moveVec + new Vector2(10.0f, i * TextWriter.between)), select);
                else
                    TextWriter.AddText(menusText[i], (moveVec + new Vector2(0.0f, i * TextWriter.between)), notSelect); 


            // Draw the loadingtext when saving.
            if (loadDingTextCount-- > 0)
            {
                TextWriter.AddText(loadingText, new Vector2(60, 390), notSelect);
            }
        }

        // Load and unload + draw the binding picture
        public static void Load(ContentManager content)
        {
            pic = content.Load<Texture2D>(fileName);
        }

        public static void Unload()
        {
            pic = null;
        }

        /// <summary>
        /// Stretches the picture over the given size; Load(ContentManager) must have run first.
        /// </summary>
        public static void Draw(SpriteBatch spriteBatch, int width, int height)
        {
            spriteBatch.Begin();
            spriteBatch.Draw(pic, new Rectangle(0, 0, width, height), Color.White);
            spriteBatch.End();
        }
    }
}
