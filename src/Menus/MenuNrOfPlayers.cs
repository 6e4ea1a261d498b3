/*
 * Menu for choosing a one- or two-player game. While active it rebuilds its lines each update
 * through MakeMenu, waits for the slide-in to finish, then moves the selection with up and down
 * and acts on choose or back. Choosing a mode sets GV.NrOfPlayers, loads the level color texture
 * and replaces the play-game slot in the shared menu array with a freshly loaded MenuPlayGame,
 * which it then activates.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using System.IO;
using Robot_Platformer.Helpers;

namespace Robot_Platformer.Menus
{
    class MenuNrOfPlayers : MenuAbstract
    {
        /// <summary>
        /// Text showing the controller indices, drawn under the menu lines; it stays empty until a
        /// second controller is seen outside trial mode.
        /// </summary>
        string info = "";

        public MenuNrOfPlayers() : base(MENUTYPES.NROFPLAYERS){ }

        public override void Load(GraphicsDeviceManager graphics, ref InputManager im)
        {
            menusText = new string[] 
            { 
                "One player game", 
                "Two players coop game", 
                "Back" 
            };

            // Trial mode marks the two-player line as unavailable; otherwise the line either
            // prompts for a second player or, once InputManager reports one, info is filled with
            // both player indices. Because Load runs on every update, the label changes as soon as
            // a second controller joins.
            if (Guide.IsTrialMode)
                menusText[1] += "- Only in full game";

            else 
                if (im.SecondPlayerController())
                    info = "Main player have to choose playmode.\n- Main playerIndex: " + im.mainPlayer + "\n- Second playerIndex: " + im.secondPlayer;  
                else
                    menusText[1] += " - Second player: PRESS START!";
        }

        public override void Update(ref MenuAbstract[] menus, ref InputManager im, GraphicsDeviceManager graphics, ContentManager content)
        {
            if (this.active)
            {
                MakeMenu(graphics, ref im);
                // Input is ignored until goActiveAndVisual has finished the slide-in and set
                // visible.
                if (visible)
                {
                    im.StartPressSecond();

                    TextWriter.AddText(info, new Vector2(0, 250), notSelect);

                    if (im.UpPressed())
                    {
                        // Selection stops at the first and last lines rather than wrapping.
                        if (currentSelected != 0)
                        {
                            currentSelected--;
                        }
                    }

                    if (im.DownPressed())
                    {
                        if (currentSelected != (menusText.Length - 1))
                        {
                            currentSelected++;
                        }
                    }

                    if (im.BackPressed())
                    {
                        SoundControl.AddSound(soundType.SMALL_EXPLOSION);
                        active = false;
                        visible = false;

                        // Setting Active on the main menu restarts its slide-in.
                        menus[(int)MENUTYPES.MAIN].Active = true;
                    }

                    if (im.ChoosePressed())
                    {
                        SoundControl.AddSound(soundType.SMALL_EXPLOSION);
                        switch (currentSelected)
                        {
                            //One player game
                            case 0:
                                active = false;
                                visible = false;
                                // The player count is set before the new MenuPlayGame is built, so
                                // anything it constructs sees the chosen count; GraphicAbstract,
                                // for one, sizes its per-player arrays from GV.NrOfPlayers at
                                // construction.
                                GV.NrOfPlayers = 1;
                                GT.colorLevel = content.Load<Texture2D>("_COLOR_LEVEL/" + GV.pictureCollName);
                                
                                MenuPlayGame miOnePlayer = new MenuPlayGame();
                                miOnePlayer.Load(graphics, ref im);
                                // A fresh instance replaces the slot, so the array passed by ref
                                // from Game1 now holds the new menu.
                                menus[(int)MENUTYPES.PLAYGAME] = miOnePlayer;
                                menus[(int)MENUTYPES.PLAYGAME].Active = true;
                                break;

                            //Two player game
                            case 1:
                                // In trial mode, or with no second controller, choosing this line
                                // does nothing and the menu stays open.
                                if (!Microsoft.Xna.Framework.GamerServices.Guide.IsTrialMode)
                                {

                                    if (im.SecondPlayerController())
                                    {
                                        active = false;
                                        visible = false;
                                        GV.NrOfPlayers = 2;
                                        GT.colorLevel = content.Load<Texture2D>("_COLOR_LEVEL/" + GV.pictureCollName);

                                        MenuPlayGame miTwoPlayer = new MenuPlayGame();
                                        miTwoPlayer.Load(graphics, ref im);
                                        menus[(int)MENUTYPES.PLAYGAME] = miTwoPlayer;
                                        menus[(int)MENUTYPES.PLAYGAME].Active = true;
                                    }
                                }
                                break;

                            // Back to the main menu...
                            case 2:
                                active = false;
                                visible = false;
                                menus[(int)MENUTYPES.MAIN].Active = true;
                                break;
                        }
                    }
                }
                else
                {
                    this.goActiveAndVisual();
                }
            }
        }
            

        public override void Draw(GraphicsDeviceManager graphics, SpriteBatch spriteBatch)
        {
            // An inactive instance draws nothing.
            if (active)
            {
                graphics.GraphicsDevice.Clear(Color.White);
                TextWriter.DrawText(spriteBatch);

                MenuAbstract.Draw(spriteBatch, graphics.GraphicsDevice.Viewport.Width, graphics.GraphicsDevice.Viewport.Height);
            }
        }

    }
}
