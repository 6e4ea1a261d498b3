/*
 * Shows a fixed credits screen with a single "Back" entry and returns control to the option menu
 * when the player presses back or choose. Load fills the credit text and the menu entries. While
 * the menu is active, Update rebuilds the menu with MakeMenu, queues the credit text with
 * TextWriter, and then either waits to become visible or leaves on input. Draw clears the screen
 * to white, flushes the queued text and then draws the menu itself, so Update must queue text
 * before Draw runs in the same frame.
 */
#region Using Statements
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Input;
// Custom controls
using Robot_Platformer.Helpers;
#endregion

namespace Robot_Platformer.Menus
{
    class MenuCredit : MenuAbstract
    {

        // Hep text
       string text = "";


        /// <summary>
        /// Registers under MENUTYPES.CREDITS, the index other menus use in the shared menus array
        /// to switch here, as MenuPlayGame does after its last level.
        /// </summary>
        public MenuCredit() : base(MENUTYPES.CREDITS) {}
        #region Load
        // Load
        public override void Load(GraphicsDeviceManager graphics, ref InputManager im)
        {
            //  Text to show
            #region Text
            text =
"- Thanks to my wife Lise Holm Belvevia \n" +
"   for being incredibly understanding \n" +
"   and most of all, patient... \n" +
"- Thanks to my son Emil Holm Belvevia... \n" +
"- Thanks for my Brother Per Anker Belvevia\n" +
"   for all the help with the game... \n" +
"- And thank you for playing my game... \n" +
"\n" +
" Erik Belvevia, ObnoRix, Denmark";

            // This is the only entry MakeMenu shows, so Update does not check which entry is
            // selected; back and choose both leave.
            menusText = new string[] { "Back" };

            #endregion

        }

        #endregion

        #region Update
        // Update
        public override void Update(ref MenuAbstract[] menus,ref InputManager im, GraphicsDeviceManager graphics, ContentManager content)
        {

            // An inactive credits menu does no work at all, so no text is queued for it.
            if (active)
            {

                // right show, indput, update ...
                MakeMenu(graphics, ref im);
                //
                TextWriter.AddText(text,
                                   new Vector2(moveVec.X, 2*TextWriter.between), notSelect);


                // Until visible is set, goActiveAndVisual is called each frame instead of reading
                // input, so a press that opened this menu is not read in that same frame.
                if (visible)
                {
                    if (im.BackPressed() || im.ChoosePressed())
                    {
                        SoundControl.AddSound(soundType.SMALL_EXPLOSION);
                        // Clearing both flags stops this menu from updating or drawing until
                        // another menu sets it active again.
                        active = false;
                        visible = false;
                        // Returns to the option menu.
                        menus[(int)MENUTYPES.OPTION].Active = true;
                    }
                }
                else
                    goActiveAndVisual();


            }



        }

        #endregion

        #region Draw
        // Draw
        public override void Draw(GraphicsDeviceManager graphics, SpriteBatch spriteBatch)
        {
            if (active)
            {
                // DrawText renders whatever Update queued in this frame, including the credit
                // text.
                graphics.GraphicsDevice.Clear(Color.White);
                TextWriter.DrawText(spriteBatch);
                Draw(spriteBatch, graphics.GraphicsDevice.Viewport.Width, graphics.GraphicsDevice.Viewport.Height);
            }
        }
        #endregion

    }
}
