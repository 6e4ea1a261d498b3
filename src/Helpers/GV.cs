/*
 * Holds process-wide game settings and shared mutable state in one static class: block and level
 * sizes, player count, per-player viewports and energy, and timing values. Init must run after
 * defaultVP is assigned, since it splits that viewport into one full-screen view or two
 * side-by-side halves and resets the game clock and every player's energy. The arrays it creates
 * are sized from NrOfPlayers, so that count must be set before Init.
 */
using System;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

using Robot_Platformer.Level.Sprites.BrickControls;

namespace Robot_Platformer.Helpers
{
    public static class GV
    {
        //******************** Object data ***************
        public static int nrofblocks = 42;

        ////******************** Picture Colision ***************
        public static int pictureCollName = 88;

        ////******************** Player data ***************
        public static int NrOfPlayers = 2;
        /// <summary>
        /// Index into the per-player arrays, from 0 to NrOfPlayers - 1.
        /// </summary>
        public static int currentPlayer = 0;

        public static bool killAllEnemy = false;

        public static GameTime gametime;

        public static Viewport defaultVP;
        public static Viewport[] vp;
        public static float[] p_energy;

        // BrikReact Step - Level
        public static int LevelOffsetCol = 20;
        /// <summary>
        /// E_SPRING adds LevelSize to the left and top limits it passes to BrickColRects.
        /// </summary>
        public static int LevelSize = 60;

        // BrikReact - Step
        public static int BrickPointStep = 1;
        public static int BrickRectStep = 3;

        // Screen size
        public static Vector2 ScreenSize;
        public static Vector2 ScreenSizeTotal = new Vector2(1280, 720);

        public static float TotalGameTime;

        public static float b_effectAir = 2.0f;
        public static float P_maxEnergy = 255;

        public static bool startLabel = true;

        public static void Init()
        {
            // Sized from NrOfPlayers, so a count other than 1 or 2 leaves every entry a default
            // Viewport and ScreenSize unchanged, since the switch has no other case.
            vp = new Viewport[GV.NrOfPlayers];

            switch (NrOfPlayers)
            {
                case 1:
                    vp[0] = new Viewport();
                    vp[0].X = 0;
                    vp[0].Y = 0;
                    vp[0].Width = defaultVP.Width;
                    vp[0].Height = defaultVP.Height;
                    GV.ScreenSize = new Vector2(defaultVP.Width, defaultVP.Height);
                    break;
                // Player 2 (index 1) gets the left half and player 1 (index 0) the right half.
                // With a 1280 by 720 view, vp[1] is X 0, width 640 and vp[0] is X 641, width 639,
                // and ScreenSize becomes 640 by 720.
                case 2:
                    vp[1] = new Viewport();
                    vp[1].Width = defaultVP.Width / 2;
                    vp[1].Height = defaultVP.Height ;
                    vp[1].X = 0;
                    vp[1].Y = 0;


                    vp[0] = new Viewport();
                    vp[0].Width = defaultVP.Width / 2 - 1;
                    vp[0].Height = defaultVP.Height ;
                    vp[0].X = defaultVP.Width / 2 + 1;
                    vp[0].Y = 0;
                    GV.ScreenSize = new Vector2(defaultVP.Width / 2, defaultVP.Height);
                    break;
            }
            GV.TotalGameTime = 0;
            // Every player starts at 255 energy, the same value as P_maxEnergy.
            GV.p_energy = new float[GV.NrOfPlayers];
            for (int i = 0; i < NrOfPlayers; i++)
                GV.p_energy[i] = 255;
        }
    }
}
