/*
 * Runs the quit-confirmation menu with two entries, quit and back. Update works only while the
 * menu is active: it first calls MakeMenu, then moves the selection or acts on choose/back while
 * the menu is visible, and otherwise calls goActiveAndVisual. Choosing quit only sets closeDown;
 * back, by entry or button, hands control to the main menu.
 */
using Microsoft.Xna.Framework.Graphics;
using Robot_Platformer.Helpers;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;

namespace Robot_Platformer.Menus
{
    class MenuExit : MenuAbstract
    {
        public MenuExit()
            : base(MENUTYPES.EXIT)
        {
            // Starts on "Back", so pressing choose straight away does not quit.
            currentSelected = 1;
        }

        public override void Load(GraphicsDeviceManager graphics, ref InputManager im)
        {
            menusText = new string[] 
            { 
                "Quit Robot Platformer.....", 
                "Back" 
            };
        }
      
        public override void Update(ref MenuAbstract[] menus, ref InputManager im, GraphicsDeviceManager graphics, ContentManager content)
        {
            if (active)
            {
                // Called every active frame before input handling.
                MakeMenu(graphics, ref im);

                if (visible)
                {
                    #region Controls
                    if (im.UpPressed())
                    {
                        // The selection stops at the ends and does not wrap: up on entry 0 and
                        // down on the last entry do nothing.
                        if (currentSelected != 0)
                        {
                            currentSelected--;
                        }
                    }

                    if (im.DownPressed())
                    {
                        if (currentSelected != menusText.Length - 1)
                        {
                            currentSelected++;
                        }
                    }

                    if (im.BackPressed())
                    {
                        SoundControl.AddSound(soundType.SMALL_EXPLOSION);
                        active = false;
                        visible = false;
                        // Back and the "Back" entry both return to the main menu.
                        menus[(int)MENUTYPES.MAIN].Active = true;
                    }

                    if (im.ChoosePressed())
                    {
                        SoundControl.AddSound(soundType.SMALL_EXPLOSION);
                        switch (currentSelected)
                        {
                            case 0:
                                // This only sets the flag; code outside this class must read it to
                                // shut down.
                                closeDown = true;
                                break;
                            case 1:
                                active = false;
                                visible = false;
                                menus[(int)MENUTYPES.MAIN].Active = true;
                                break;
                        }
                    }
#endregion
                }
                else
                {
                    // Runs until visible becomes true, and only after that does input get read.
                    goActiveAndVisual();
                }
            }
        }

        public override void Draw(GraphicsDeviceManager graphics, SpriteBatch spriteBatch)
        {
            if (active)
            {
                // Clears to white before drawing the text, and only while active.
                graphics.GraphicsDevice.Clear(Color.White);

                TextWriter.DrawText(spriteBatch);
                Draw(spriteBatch, graphics.GraphicsDevice.Viewport.Width, graphics.GraphicsDevice.Viewport.Height);
            }
        }
    }
}
