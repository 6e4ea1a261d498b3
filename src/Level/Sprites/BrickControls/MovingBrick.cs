/*
 * Moves a brick back and forth along the straight line from onePos to twoPos, one unit per Update
 * call, and exposes its position, collision rectangles and a per-player energy color. Update first
 * flips the one flag if pos has left the span between the two points, then steps pos along the
 * normalized direction, toward onePos while one is true and toward twoPos otherwise. getDir
 * returns that same unit step.
 */
using System;
using Robot_Platformer.Level;
using Robot_Platformer.Helpers;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Robot_Platformer.Level.Sprites.BrickControls
{
    public class MovingBrick
    {
        public MovingBrick()
        {
            onePos = twoPos = pos = Vector2.Zero;
            startColor = Color.White;
            // Holds one draw position per player, sized from GV.NrOfPlayers.
            drawPos = new Vector2[GV.NrOfPlayers];
            for (int i = 0; i < GV.NrOfPlayers; i++)
                drawPos[i] = new Vector2();
        }

        #region Variables

        protected Vector2 pos = new Vector2();
        public Vector2 Pos { get { return pos; } set { pos = value; } }

        protected Vector2[] drawPos;
        public Vector2[] DrawPos { get { return drawPos; } set { drawPos = value; } }

        protected Vector2 onePos = new Vector2();
        public Vector2 OnePos { get { return onePos; } set { onePos = value; } }

        protected Vector2 twoPos = new Vector2();
        public Vector2 TwoPos { get { return twoPos; } set { twoPos = value; } }

        protected Rectangle rect;
        public Rectangle Rect { get { return rect; } set { rect = value; } }

        protected Rectangle rect1;
        public Rectangle Rect1 { get { return rect1; } set { rect1 = value; } }

        protected Rectangle rect2;
        public Rectangle Rect2 { get { return rect2; } set { rect2 = value; } }

        protected Rectangle rect3;
        public Rectangle Rect3 { get { return rect3; } set { rect3 = value; } }

        protected Rectangle rect4;
        public Rectangle Rect4 { get { return rect4; } set { rect4 = value; } }

        protected float scale;

        protected Color energyColor;
        public Color EnergyColor
        {
            get
            {
                return energyColor;
            }
        }

        protected Color startColor;
        public Color StartColor
        {
            get { return startColor; }
            set { startColor = value; }
        }

        protected float rotation;

        #endregion

        /// <summary>
        /// True means the brick is heading toward onePos; it starts out true.
        /// </summary>
        protected bool one = true;

        /// <summary>
        /// Gives the unit step the next Update applies, with the same sign: with onePos (0,0),
        /// twoPos (30,40) and one true, the result is (-0.6,-0.8).
        /// </summary>
        public Vector2 getDir()
        {
            Vector2 dir;
            dir = twoPos - onePos;
            dir.Normalize();

            if (one)
                return -dir;
            else
                return dir;
        }
        public void Update(ref Sprites.Players.PlayerControl player)
        {
            // Movement and the color update are both skipped while GV.startLabel is set.
            if (!GV.startLabel)
            {

                Vector2 dir = twoPos - onePos;
                dir.Normalize();

                // When both coordinates differ, the check uses the rectangle spanned by the two
                // points, and the direction flips when GM.RectColPoint reports no hit for pos.
                if (onePos.X != twoPos.X && onePos.Y != twoPos.Y)
                {

                    if (!GM.RectColPoint(pos, new Rectangle((int)Math.Min(onePos.X, twoPos.X), (int)Math.Min(onePos.Y, twoPos.Y),
                        (int)Math.Abs(onePos.X - twoPos.X), (int)Math.Abs(onePos.Y - twoPos.Y))))
                        one = !one;
                }
                else
                {
                    // Vertical and horizontal paths compare only the changing coordinate; the
                    // double negation reduces to min > pos or max < pos, so with a Y range of
                    // 0..100 a pos.Y of 101 flips the direction.
                    if (onePos.X == twoPos.X)
                    {
                        if (!(!(((int)Math.Min(onePos.Y, twoPos.Y)) > pos.Y) &&
                            !(((int)Math.Max(onePos.Y, twoPos.Y)) < pos.Y)))
                            one = !one;
                    }
                    else
                    {
                        if (!(!(((int)Math.Min(onePos.X, twoPos.X)) > pos.X) &&
                            !(((int)Math.Max(onePos.X, twoPos.X)) < pos.X)))
                            one = !one;
                    }
                }

                // The flip comes before this step, so a brick that passes an end by less than one
                // unit moves back inside on the same call.
                if (one)
                    pos = pos - dir;
                else
                    pos = pos + dir;

                // Recomputed on every Update from startColor and the player's number.
                energyColor = GM.MakeEnergyColor(startColor, player.PlayerNr);
            }
        }
    }
}
