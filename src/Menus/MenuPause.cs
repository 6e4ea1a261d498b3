/*
 * A pause menu with two entries: return to the game or go back to the main menu. While active,
 * Update rebuilds the menu each frame. Once visible, it handles up and down selection, resuming
 * and choosing; before that, it calls the base goActiveAndVisual instead. Control passes to
 * another screen by clearing this menu's active and visible flags and setting Active on the target
 * entry of the shared menus array, indexed by MENUTYPES.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using Robot_Platformer.Helpers;

namespace Robot_Platformer.Menus
{
    class MenuPause : MenuAbstract
    {
        /// <summary>
        /// Registers this menu under the PAUSE_TOMAINMENU type with the base class.
        /// </summary>
        public MenuPause() : base(MENUTYPES.PAUSE_TOMAINMENU) { }

        public override void Load(GraphicsDeviceManager graphics, ref InputManager im)
        {
            // The order of these strings matches the case numbers in Update's switch: 0 resumes
            // and 1 goes to the main menu.
            menusText = new string[] { "Continue game",
                                       "Back to main menu" };
        }

        /// <summary>
        /// Make menu text, states and update input
        /// </summary>
        public override void Update(ref MenuAbstract[] menus, 
                            ref InputManager im, GraphicsDeviceManager graphics, ContentManager content)
        {
            if (active)
            {
                MakeMenu(graphics, ref im);
                if (visible)
                {
                    // Selection stops at both ends rather than wrapping. Up on entry 0 and down on
                    // the last entry do nothing.
                    if (im.UpPressed())
                        if (currentSelected != 0)
                        {
                            currentSelected--;
                        }
                    if (im.DownPressed())
                        if (currentSelected != menusText.Length - 1)
                        {
                            currentSelected++;
                        }

                    // Back or start resumes play directly, the same result as choosing entry 0.
                    if (im.BackPressed() || im.StartPressed(false))
                    {
                        SoundControl.AddSound(soundType.SMALL_EXPLOSION);
                        active = false; visible = false;
                        menus[(int)MENUTYPES.PLAYGAME].Active = true;
                    }

                    if (im.ChoosePressed())
                    {
                        SoundControl.AddSound(soundType.SMALL_EXPLOSION);
                        switch (currentSelected)
                        {
                            case 0:
                                active = false; visible = false;
                                menus[(int)MENUTYPES.PLAYGAME].Active = true;
                                break;
                            case 1:
                                // Empties TextWriter's pending text before switching, so nothing
                                // queued by this screen is drawn on the main menu.
                                TextWriter.Clear();
                                active = false; visible = false;
                                menus[(int)MENUTYPES.MAIN].Active = true;
                                break;
                        }
                    }
                }
                else
                    goActiveAndVisual();
            }
        }

        /// <summary>
        /// Draw visible text writer
        /// </summary>
        public override void Draw(GraphicsDeviceManager graphics, SpriteBatch spriteBatch)
        {
            if (active)
            {
                // Clears the screen to white, draws and empties TextWriter's queue, then calls the
                // base Draw with the viewport size. Nothing is drawn while the menu is inactive.
                graphics.GraphicsDevice.Clear(Color.White);
                TextWriter.DrawText(spriteBatch); 
                Draw(spriteBatch, graphics.GraphicsDevice.Viewport.Width,
                                    graphics.GraphicsDevice.Viewport.Height);
            }
        }
    }
}
