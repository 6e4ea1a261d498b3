/*
 * Runs the options screen: it lists five entries, shows the current volume and sound-effect
 * setting beside the first two, and reacts to input while visible. Up and Down move the selection,
 * Left and Right step the volume between 0 and 10 when the first entry is selected, and choosing
 * an entry either changes a setting or activates the control, credits or main menu. Volume and the
 * effect switch live in this menu and are pushed to SoundControl on each change.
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
    class MenuOption : MenuAbstract
    {
        /// <summary>
        /// Volume in tenths; SetSoundVolume receives volume / 10, from 0.0 to 1.0.
        /// </summary>
        private int volume = 10;
        /// <summary>
        /// Mirrors SoundControl.soundOn; starts on.
        /// </summary>
        private bool fx = true;
        public MenuOption()
            : base(MENUTYPES.OPTION)
        {

        }
        public override void Load(GraphicsDeviceManager graphics, ref InputManager im)
        {
            this.menusText = new string[] { "Music volume: ", "SFX volume: ","Control", "Credits", "Back" };
           
        }
        public override void Update(ref MenuAbstract[] menus, ref InputManager im, GraphicsDeviceManager graphics, ContentManager content)
        {
            if (active == true)
            {
                MakeMenu(graphics, ref im);
                // The value texts are padded with spaces so they sit right of the first two
                // labels, on the first row and one TextWriter.between lower.
                TextWriter.AddText("                                " + volume.ToString()+"/10", new Vector2(moveVec.X, 0), notSelect);
                TextWriter.AddText("                                " + (fx ? "On" : "Off"), new Vector2(moveVec.X, TextWriter.between), notSelect);
                
                if (visible == true)
                {
                    // Selection stops at both ends of the list, 0 and menusText.Length - 1 (4),
                    // instead of wrapping.
                    if (im.UpPressed() == true && currentSelected != 0)
                    {
                        currentSelected--;
                    }
                    if (im.DownPressed() == true && currentSelected != menusText.Length - 1)
                    {
                        currentSelected++;
                    }
                    if (im.BackPressed() == true)
                    {
                        SoundControl.AddSound(soundType.SMALL_EXPLOSION);
                        active = false;
                        visible = false;
                        // Back and the "Back" entry both hand control to the main menu.
                        menus[(int)MENUTYPES.MAIN].Active = true;
                    }
                    // Left and Right only affect the first entry; volume is clamped to 0 and 10
                    // and resent to SoundControl even when it did not change.
                    if(im.LeftPressed())
                    {
                        if (currentSelected == 0)
                        {
                            if (volume > 0)
                                volume--;
                            SoundControl.SetSoundVolume(volume / 10f);
                        }
                    }
                    if (im.RightPressed())
                    {
                        if (currentSelected == 0)
                        {
                            if (volume < 10)
                                volume++;
                            SoundControl.SetSoundVolume(volume / 10f);
                        }
                    }
                    if (im.ChoosePressed() == true)
                    {
                        SoundControl.AddSound(soundType.SMALL_EXPLOSION);
                        switch(currentSelected)
                        {
                            case 0:
                                // Choose on the volume entry steps upward and wraps: 10 becomes
                                // 11, and 11 % 11 gives 0.
                                volume++;
                                volume %= 11;
                                SoundControl.SetSoundVolume(volume / 10f);
                                break;
                            case 1:
                                // The WIN sound is queued after soundOn has been changed.
                                fx = !fx;
                                SoundControl.soundOn = fx;
                                SoundControl.AddSound(soundType.WIN);
                                break;
                            // Cases 2 to 4 follow the order of menusText: Control, Credits, Back.
                            case 2:
                                active = false;
                                visible = false;
                                menus[(int)MENUTYPES.CONTROL].Active = true;
                                break;
                            case 3:
                                active = false;
                                visible = false;
                                menus[(int)MENUTYPES.CREDITS].Active = true;
                                break;
                            case 4:
                                active = false;
                                visible = false;
                                menus[(int)MENUTYPES.MAIN].Active = true;
                                break;
                        }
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
                // Text queued by Update is drawn before the shared menu drawing.
                graphics.GraphicsDevice.Clear(Color.White);
                TextWriter.DrawText(spriteBatch);
                MenuAbstract.Draw(spriteBatch, graphics.GraphicsDevice.Viewport.Width, graphics.GraphicsDevice.Viewport.Height);

            }
        }
    }
}
