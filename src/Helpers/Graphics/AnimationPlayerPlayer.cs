/*
 * Plays a frame animation from a horizontal strip texture chosen by atex, in cells of 64 pixels
 * for aniPlayHead and 128 for the rest. Update steps the frame when the game clock passes
 * nextTimeFrameShift, refreshes the per-player energy tints and moves the source rectangle to the
 * current cell. Render draws that cell for the current player. Load must run once GT.AnimationTex
 * is filled and before Update or Render, because it starts the frame timer and sets texHalfSize
 * and any default origin.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Robot_Platformer.Level.Sprites.Players;
using Robot_Platformer.Level.Sprites;
using Microsoft.Xna.Framework.Content;        // has to be added bye hand
using Microsoft.Xna.Framework.Input;

namespace Robot_Platformer.Helpers.Graphics
{
    public class AnimationPlayerPlayer : GraphicAbstract
    {
        /// <summary>
        /// end is raised when a non-looping animation tries to step past its last frame.
        /// </summary>
        bool loop = false, end = false;
        int anilength = 0;
        aTex atex;
        protected Vector2 origin;
        int frame;
        float timeFrame;
        /// <summary>
        /// Absolute game time at which the next frame step is due.
        /// </summary>
        float nextTimeFrameShift;
        /// <summary>
        /// Frame a looping animation resumes at after wrapping to 0.
        /// </summary>
        int replayLoopFrame;
        Vector2 texHalfSize;
        Rectangle sourceRectangle;

        public aTex ATex { get { return atex; } }
        public Color Color { get { return this.startColor; } }
        public bool Loop { get { return loop; } set { loop = value; } }
        public float TimeFrame { get { return this.timeFrame; } set { this.timeFrame = value; } }
        public int Frame { get { return this.frame; } set { this.frame = value; } }
        public Vector2 Origin { get { return origin; } set { origin = value; } }
        public Vector2 TexHalfSize { get { return this.texHalfSize; } }
        public bool EndLoop { get { return this.end; } set { this.end = value; } }
        public int ReplayLoopFrame { get { return replayLoopFrame; } }
        public AnimationPlayerPlayer(Vector2 pos, Color color,  float rotation, Vector2 origin, float scale, SpriteEffects spriteEffect, aTex atex, int frame, float timeFrame, int replayLoopFrame, bool loop, int anilength)
            : base(pos, color, rotation, scale, spriteEffect)
        {
            this.atex = atex;
            this.frame = frame;
            this.timeFrame = timeFrame;
            this.replayLoopFrame = replayLoopFrame;
            this.loop = loop;
            this.texHalfSize = Vector2.Zero;

            this.origin = origin;
            this.anilength = anilength;
            // Cells are square and side by side, so frame n starts at x = size * n. For example,
            // frame 3 of a 128 strip starts at x = 384.
            switch (atex)
            {
                case aTex.aniPlayHead:
                    this.sourceRectangle = new Rectangle(64 * frame, 0, 64, 64);
                    break;
                default:
                    this.sourceRectangle = new Rectangle(128 * frame, 0, 128, 128);
                    break;
            }
        }
        /// <summary>
        /// Restarts the timer so the new frame is shown for a full timeFrame, and clears the end
        /// flag so the animation can run again.
        /// </summary>
        public void SetFrame(int frameValue)
        {
            setTimeFrameShift();
            EndLoop = false;
            frame = frameValue;
        }
        public void Load()
        {
            setTimeFrameShift();
            // Height is used for both components because cells are square. An origin of zero
            // length counts as unset and becomes the cell centre.
            texHalfSize = new Vector2(GT.AnimationTex[(int)atex][0].Height, GT.AnimationTex[(int)atex][0].Height) / 2;
            if (origin.Length() == 0)
                origin = texHalfSize;
        }
        public void Update()
        {
            // Update advances at most one frame per call, however much time has passed.
            if (nextTimeFrameShift < GV.TotalGameTime)
            {
                setTimeFrameShift();
                frame++;
                // With anilength 23 and no loop, stepping from 22 to 23 sets end, puts the frame
                // back to 22 and returns before the tint and source rectangle are touched.
                end = !loop && frame == anilength;
                if (end)
                {
                    frame--;
                    return;
                }
                // When looping with anilength 23 and replayLoopFrame 5, frame 23 wraps to 0 and
                // then to 5, so frames 0–4 play only on the first pass.
                frame %= anilength ;
                if (frame == 0)
                    frame += replayLoopFrame;
            }
            makeEnergiColor();
       

            switch (atex)
            {
                case aTex.aniPlayHead:
                    this.sourceRectangle = new Rectangle(64 * frame, 0, 64, 64);
                    break;
                default:
                    this.sourceRectangle = new Rectangle(128 * frame, 0, 128, 128);
                    break;
            }
        }
        public void makeEnergiColor()
        {
            // Stores one energy-scaled tint per player in energyColor, all derived from
            // startColor.
            for (int i = 0; i < GV.NrOfPlayers; i++)
                energyColor[i] = GM.MakeEnergyColor(startColor, i);

        }
        private void setTimeFrameShift()
        {
            nextTimeFrameShift = GV.TotalGameTime + timeFrame;
        }
        public void Render(SpriteBatch spriteBatch)
        {
            // Draws texture 0 of this animation's set at the current player's draw position,
            // tinted by that player's energy colour.
            spriteBatch.Draw(GT.AnimationTex[(int) atex][0], DrawPos[GV.currentPlayer],this.sourceRectangle, energyColor[GV.currentPlayer], rotation, origin, scale, spriteEffect, 0);
                
        } 

    }
}
