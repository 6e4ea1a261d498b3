/*
 * Controls screen that shows the gamepad bindings as fixed lines beneath a single Back entry.
 * While active, each Update queues the menu and those lines for TextWriter, and Draw clears to
 * white and draws them. Pressing B or A leaves the screen and reactivates the option menu. Load
 * must run before the first Update because it fills text.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Robot_Platformer.Helpers;
using Microsoft.Xna.Framework.Content;

namespace Robot_Platformer.Menus
{
    class MenuControl : MenuAbstract
    {
        string[] text;

        public MenuControl()
            : base(MENUTYPES.CONTROL)
        {
        }

        public override void Load(GraphicsDeviceManager graphics, ref InputManager im)
        {
            menusText = new string[]{"Back"};
            text = new string[]{"Left stick, DPad: Left and right" , "LB, RB: Shoot slingshot", 
                "X, A: Jump","        In air and keep pressing: Fly", "B, Y: Crawl"}; 
        }
        public override void Update(ref MenuAbstract[] menus, ref InputManager im, GraphicsDeviceManager graphics, ContentManager content)
        {
            if (active)
            {
                MakeMenu(graphics, ref im);
                for (int i = 0; i < text.Length; i++)
                {
                    // The lines start at row 2 and are spaced by TextWriter.between, so the third
                    // line sits at y = 4 * between, below the Back entry.
                    TextWriter.AddText(text[i],
                        new Vector2(moveVec.X, (2 + i) * TextWriter.between),
                        notSelect);
                }
                if (visible)
                {
                    // Both checks are edge-triggered on mainPlayer, so a button still held when
                    // the screen opens does not close it.
                    if (im.BackPressed() || im.ChoosePressed())
                    {
                        SoundControl.AddSound(soundType.SMALL_EXPLOSION);
                        active = false;
                        visible = false;
                        // Hands control back to the option menu, which opens this screen.
                        menus[(int)MENUTYPES.OPTION].Active = true;
                    }
                }
                else
                    goActiveAndVisual();
            }
        }
        public override void Draw(GraphicsDeviceManager graphics, SpriteBatch spriteBatch)
        {
            if (active)
            {
                // Clears to white before drawing the text queued in Update, then the base menu
                // drawing.
                graphics.GraphicsDevice.Clear(Color.White);
                TextWriter.DrawText(spriteBatch);
                MenuAbstract.Draw(spriteBatch, graphics.GraphicsDevice.Viewport.Width, graphics.GraphicsDevice.Viewport.Height);
            }
        }

    }
}
