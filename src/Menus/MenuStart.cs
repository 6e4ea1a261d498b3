/*
 * Shows a single "Press start" entry and, once the menu is visible, waits for the start button.
 * Pressing it plays a sound, hides this menu and activates the main menu. MenuIntroLoad activates
 * the START slot when loading ends.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

using Robot_Platformer.Helpers;
using Robot_Platformer.Level.Sprites;

namespace Robot_Platformer.Menus
{
    /// <summary>
    /// Title screen that waits for start and then opens the main menu.
    /// </summary>
    class MenuStart : MenuAbstract
    {
        public MenuStart()
            : base(MENUTYPES.START)
        {

        }
        public override void Load(GraphicsDeviceManager graphics, ref InputManager im)
        {
            this.menusText = new string[] { "Press start" };
        }
        /// <summary>
        /// MakeMenu runs on every active update, also while goActiveAndVisual is still bringing the
        /// menu up; input is read only once visible.
        /// </summary>
        public override void Update(ref MenuAbstract[] menus, ref InputManager im, GraphicsDeviceManager graphics, ContentManager content)
        {
            if (active == true)
            {
                MakeMenu(graphics, ref im);
                if (visible == true)
                {
                    // Deactivating and hiding this menu before activating MAIN leaves only the
                    // main menu active on the next update.
                    if (im.StartPressed(true) == true)
                    {
                        SoundControl.AddSound(soundType.SMALL_EXPLOSION);
                        active = false;
                        visible = false;
                        menus[(int)MENUTYPES.MAIN].Active = true;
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
                // Clears to white, then draws the queued text and the shared menu entries for the
                // full viewport.
                graphics.GraphicsDevice.Clear(Color.White);
                TextWriter.DrawText(spriteBatch);
                MenuAbstract.Draw(spriteBatch, graphics.GraphicsDevice.Viewport.Width, graphics.GraphicsDevice.Viewport.Height);

            }
        }
    }
}
