/*
 * A collectible heart that steps through a 12-frame animation on a game-time timer and reports
 * which players touch it. UpdateAndCollect runs each frame: it advances the frame, computes each
 * player's screen position and tinted color, and returns the indices of players who pick it up.
 * The per-player arrays are sized from GV.NrOfPlayers at construction, and texHalfSize is shared
 * by every heart.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Robot_Platformer.Helpers;
using Robot_Platformer.Level.Sprites.Players;
using Robot_Platformer.Level.Sprites.BrickControls;
using Robot_Platformer.Helpers.Graphics;

namespace Robot_Platformer.Level.Sprites.HeartControls
{
    public class Heart
    {
        /// <summary>
        /// Game-time units between animation frames; each shift schedules the next one this far
        /// past GV.TotalGameTime.
        /// </summary>
        const float timeFrame = 60;
        private Vector2 pos;
        private Vector2[] aniPos;
        private Vector2 dir;
        
        public static Vector2 texHalfSize;
        public static int aniLength = 12;

        private int frame;

        protected Color startColor;
        protected Color[] energyColor;
        /// <summary>
        /// Marks players who already took this heart, so each player is reported at most once per
        /// heart.
        /// </summary>
        protected bool[] playerPickedUp;

        private float nextTimeFrameShift = 0;

        Rectangle colRect = new Rectangle(-16,-17,32,34);

      
        #region Properties

        public Vector2 Pos
        {
            get { return pos; }
            set { pos = value; }
        }
        public Vector2 Dir
        {
            get { return dir; }
            set { dir = value; }
        }

        public int Frame
        {
            get { return frame; }
        }
        
        public Vector2[] AniPos
        {
            get { return aniPos; }
        }

        public Rectangle ColRect
        {
            get { return colRect; }
        }

        public Color StartColor
        {
            get { return startColor; }
            set { startColor = value; }
        }

        public Color[] EnergyColor
        {
            get { return energyColor; }
            set { energyColor = value; }
        }

        public bool[] PlayerPickedUp
        {
            get { return playerPickedUp; }
            set { playerPickedUp = value; }
        }
        
        #endregion

        public Heart(Vector2 pos, Vector2 dir)
        {
            this.pos = pos;
            this.dir = dir;
          
            aniPos = new Vector2[GV.NrOfPlayers];
            playerPickedUp = new bool[GV.NrOfPlayers];
            for (int i = 0; i < GV.NrOfPlayers; i++)
            {
                aniPos[i] = new Vector2();
                playerPickedUp[i] = false;
            }

            
            setTimeFrameShift();

            startColor = Color.White;
            // These colors stay at their default values until UpdateAndCollect fills them.
            energyColor = new Color[GV.NrOfPlayers];
        }

        #region UpdateAndCollect

        public List<int> UpdateAndCollect(ref PlayerControl[] player, ref BrickControl brickControl)
        {
            // At most one frame step per call, wrapping from 11 to 0 with aniLength 12, however
            // much game time has passed.
            if (nextTimeFrameShift < GV.TotalGameTime)
            {
                setTimeFrameShift();
                frame++;
                frame %= aniLength;
            }

            Rectangle rect = GM.RectAddVector(colRect, pos);
            List<int> playersPickedUp = new List<int>();

            for (int i = 0; i < GV.NrOfPlayers; i++)
            {
                energyColor[i] = GM.MakeEnergyColor(startColor, i);
                // Moves the world position into each player's screen space and backs off half the
                // texture, so the drawing centers on pos.
                aniPos[i] = pos - player[i].CameraPos - texHalfSize;
               
                // A pickup needs energy below the maximum, the player's PickedUpEnergy flag clear,
                // no earlier pickup of this heart, and the heart's box overlapping the player's
                // box at the player's position.
                if (GV.p_energy[i] < GV.P_maxEnergy && !player[i].PickedUpEnergy && !playerPickedUp[i] && rect.Intersects(GM.RectAddVector(player[i].Col, player[i].Pos)))
                {
                    playersPickedUp.Add(i);
                    playerPickedUp[i] = true;
                }
            }

            return playersPickedUp;
        }

        #endregion

        #region Help but here

        private void setTimeFrameShift()
        {
            nextTimeFrameShift = GV.TotalGameTime + timeFrame;
        }

      

        #endregion
    }
}
