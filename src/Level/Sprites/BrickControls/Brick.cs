/*
 * Holds one level brick's state: its type, position, collision rectangles, per-player air charge
 * and energy colors, and two animation frame counters, the front set for player 0 and the Back set
 * for player 1. EffectAirDown drains the current player's charge and moves that player's frame
 * index down to match the remaining fraction. Update on an updraft brick steps the frame back up
 * once per timeFrame and rebuilds the charge from the frame, so charge and frame stay in step.
 * Other brick types instead refresh one player's energy color. The per-player arrays are sized
 * from GV.NrOfPlayers when the brick is constructed.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using Robot_Platformer.Helpers;
using Robot_Platformer.Helpers.Graphics;
using Robot_Platformer.Level.Sprites.Players;
using Robot_Platformer;
using Robot_Platformer.Level.Sprites.ParticleControls;
using Robot_Platformer.Level;

namespace Robot_Platformer.Level.Sprites.BrickControls
{
    public class Brick
    {
        #region Declaration

        /// <summary>
        /// Stores a brickType value cast to int; Update and the walking enemy compare it against
        /// (int)brickType members.
        /// </summary>
        protected int type;

        protected Vector2 pos;
        /// <summary>
        /// One draw position per player, indexed by player number.
        /// </summary>
        protected Vector2[] drawPos;

        protected Rectangle rect;
        protected Rectangle rect1, rect2, rect3, rect4;
        protected Color startColor;
        protected Color[] energyColor;
        /// <summary>
        /// One air charge per player, starting full at GV.b_effectAir; EffectAirDown keeps it from
        /// going below 0.
        /// </summary>
        protected float[] effectAir;
        protected float rotation, rotationBack;

        protected int aniLength, animationIndex, frameIndex;
        /// <summary>
        /// Delay added to GV.TotalGameTime between two recharge steps of the front animation.
        /// </summary>
        protected float timeFrame = 80;
        protected float nextTimeFrameShift;

        /// <summary>
        /// The Back fields are a second animation state, which updraft bricks use for player 2's
        /// charge.
        /// </summary>
        protected int aniLengthBack, animationIndexBack, frameIndexBack;
        protected float timeFrameBack = 80;
        protected float nextTimeFrameShiftBack;
        #endregion

        #region GetSet
        public int Type { get { return type; } set { type = value; } }
        public Vector2 Pos { get { return pos; } set { pos = value; } }
        public Vector2[] DrawPos { get { return drawPos; } set { drawPos = value; } }

        public Rectangle Rect { get { return rect; } set { rect = value; } }
        public Rectangle Rect1 { get { return rect1; } set { rect1 = value; } }
        public Rectangle Rect2 { get { return rect2; } set { rect2 = value; } }
        public Rectangle Rect3 { get { return rect3; } set { rect3 = value; } }
        public Rectangle Rect4 { get { return rect4; } set { rect4 = value; } }
        public Color[] EnergyColor { get { return energyColor; } }
        public Color StartColor { get { return startColor; } set { startColor = value; } }
        public float Rotation { get { return rotation; } set { rotation = value; } }
        public float RotationBack { get { return rotationBack; } set { rotationBack = value; } }

        public int AnimationIndex { get { return animationIndex; } set { animationIndex = value; } }
        public int FrameIndex { get { return frameIndex; } set { frameIndex = value; } }
        public int AniLength { get { return aniLength; } set { aniLength = value; } }
        public int AnimationIndexBack { get { return animationIndexBack; } set { animationIndexBack = value; } }
        public int FrameIndexBack { get { return frameIndexBack; } set { frameIndexBack = value; } }
        public int AniLengthBack { get { return aniLengthBack; } set { aniLengthBack = value; } }

        public float[] EffectAir { get { return effectAir; } set { effectAir = value; } }
        #endregion

        public Brick()
        {
            effectAir = new float[GV.NrOfPlayers];
            for (int i = 0; i < GV.NrOfPlayers; ++i)
            {
                effectAir[i] = GV.b_effectAir;
            }

            rotation = rotationBack = 0;
            aniLength = aniLengthBack = 1;
            animationIndex = animationIndexBack = -1;
            frameIndex = frameIndexBack = 0;
            startColor = new Color(255, 255, 255);
            energyColor = new Color[GV.NrOfPlayers];
            drawPos = new Vector2[GV.NrOfPlayers];
            for (int i = 0; i < GV.NrOfPlayers; ++i)
            {
                drawPos[i] = new Vector2();
                energyColor[i] = new Color(255, 255, 255, 255);
            }
        }

        /// <summary>
        /// Drains 1.25 from the current player's charge and returns the remaining fraction. Example
        /// with b_effectAir 10 and aniLength 5: charge 10 becomes 8.75, frameIndex becomes floor(4
        /// * 0.875) = 3, and the result is 0.875. Any currentPlayer other than 0 or 1 returns -1
        /// and changes nothing.
        /// </summary>
        public float EffectAirDown()
        {
            switch (GV.currentPlayer)
            {
                case 0:
                    effectAir[0] -= 1.25f;
                    // Restarting the timer here makes Update wait a full timeFrame after the last
                    // drain before it recharges.
                    if (effectAir[0] > 0) { frameIndex = (int)Math.Floor((aniLength - 1) * effectAir[0] / GV.b_effectAir); setTimeFrameShift(); }
                    // The clamp runs after the frame step, so a drain that reaches zero or below
                    // leaves the frame index unchanged and returns 0.
                    if (effectAir[0] < 0) effectAir[0] = 0;
                    return effectAir[0] / GV.b_effectAir;
                case 1:
                    effectAir[1] -= 1.25f;
                    if (effectAir[1] > 0) { frameIndexBack = (int)Math.Floor((aniLength - 1) * effectAir[1] / GV.b_effectAir); setTimeFrameShiftBack(); }
                    if (effectAir[1] < 0) effectAir[1] = 0;
                    return effectAir[1] / GV.b_effectAir;
                default:
                    return -1;
            }
        }

        /// <summary>
        /// Updraft bricks recharge air one frame per timeFrame until the last frame; other bricks
        /// refresh the energy color of the given player.
        /// </summary>
        public void Update(ref PlayerControl player)
        {
            switch (type)
            {
                case (int)brickType.AIR_UP:
                    // Advances at most one frame per timeFrame and stops at the last frame. With
                    // the default aniLength of 1, frameIndex 0 already equals the last frame, so
                    // this branch never runs.
                    if (nextTimeFrameShift < GV.TotalGameTime && frameIndex != aniLength - 1)
                    {
                        setTimeFrameShift();
                        frameIndex++;
                        // Rebuilds the charge from the new frame; with aniLength 5, stepping from
                        // frame 3 to 4 restores the full b_effectAir.
                        effectAir[0] = GV.b_effectAir * frameIndex / (aniLength - 1);
                    }
                    // Player 2's charge recharges on its own Back counter and timer, and only in a
                    // two-player game.
                    if (GV.NrOfPlayers == 2)
                    {
                        if (nextTimeFrameShiftBack < GV.TotalGameTime && frameIndexBack != aniLength - 1)
                        {
                            setTimeFrameShiftBack();
                            frameIndexBack++;
                            effectAir[1] = GV.b_effectAir * frameIndexBack / (aniLength - 1);
                        }
                    }
                    break;
                default:
                    // Only the slot of the player passed in is refreshed on each call.
                    energyColor[player.PlayerNr] = GM.MakeEnergyColor(startColor, player.PlayerNr);
                    break;
            }
        }

        protected void setTimeFrameShift()
        {
            nextTimeFrameShift = GV.TotalGameTime + timeFrame;
        }

        protected void setTimeFrameShiftBack()
        {
            nextTimeFrameShiftBack = GV.TotalGameTime + timeFrameBack;
        }
    }

}
