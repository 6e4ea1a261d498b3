/*
 * Plays a frame sequence from GT.AnimationTex, chosen by the aTex value, by stepping a frame index
 * each time GV.TotalGameTime passes a scheduled time. Load schedules the first step and measures
 * frame 0, which also gives a zero origin a centre default. Until Load runs, the scheduled time is
 * zero, so the first Update steps at once. Update advances, wraps or stops the index and refreshes
 * the per-player tint, and Render draws the current frame for GV.currentPlayer.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Robot_Platformer.Helpers.Graphics
{
    public class AnimationPlayer : GraphicAbstract
    {
        private bool loop;
        private aTex atex;
        protected Vector2 origin;
        private int frame;
        private float timeFrame;
        /// <summary>
        /// Game time of the next frame step, set by setTimeFrameShift to the current
        /// GV.TotalGameTime plus timeFrame.
        /// </summary>
        private float nextTimeFrameShift;
        private int replayLoopFrame;
        Vector2 texHalfSize;

        bool end = false;

        public aTex ATex
        {
            get { return atex; }
        }
        public Color Color
        {
            get { return startColor; }
        }
        public bool Loop
        {
            set { loop = value; }
            get { return loop; }
        }
        public float TimeFrame
        {
            set { timeFrame = value; }
            get { return timeFrame; }
        }
        public int Frame
        {
            set { frame = value; }
            get { return frame; }
        }
        public Vector2 Origin
        {
            set { origin = value; }
            get { return origin; }
        }
        public Vector2 TexHalfSize
        {
            get { return texHalfSize; }
        }
        public bool EndLoop
        {
            set { end = value; }
            get { return end; }
        }
        public int ReplayLoopFrame
        {
            get { return replayLoopFrame; }
        }


        public AnimationPlayer(Vector2 pos, Color color, float rotation, Vector2 origin , float scale, SpriteEffects spriteEffect, aTex atex, int frame, float timeFrame, int replayLoopFrame, bool loop) :
            base(pos, color, rotation, scale, spriteEffect)
        {
            this.atex = atex;
            this.frame = frame;
            this.timeFrame = timeFrame;
            this.replayLoopFrame = replayLoopFrame;
            this.loop = loop;
            texHalfSize = Vector2.Zero;
            this.origin = origin;
        }

        public void SetFrame(int frameValue)
        {
            setTimeFrameShift();
            this.EndLoop = false;
            this.frame = frameValue;
        }

        public void Load()
        {
            setTimeFrameShift();
            // Only frame 0 is measured. A zero-length origin then becomes this half size, so
            // frames turn and scale about their centre instead of their top-left corner.
            texHalfSize = new Vector2(GT.AnimationTex[(int)atex][0].Width, GT.AnimationTex[(int)atex][0].Height) / 2;

            if (origin.Length() == 0)
                origin = texHalfSize;
        }

        public void Update()
        {
            if (nextTimeFrameShift < GV.TotalGameTime)
            {
                setTimeFrameShift();   
                frame++;
                // A non-looping animation ends when the index would pass the last frame. It steps
                // back onto the last frame and returns before the tint refresh. Every later step
                // repeats this, so it stays there until SetFrame moves the index.
                end = !loop && frame == GT.AnimationTex[(int)atex].Length;
                if (end)
                {
                    frame--;
                    return;
                }
                else
                    frame %= GT.AnimationTex[(int)atex].Length;

                // Example with 6 frames and replayLoopFrame 2: index 5 becomes 6, wraps to 0, then
                // jumps to 2, so frames 0 and 1 play only on the first pass.
                if(frame == 0)
                    frame += replayLoopFrame;   //if replayLoopFrame != 0, then it have to start like the begining again!
                
            }
            makeEnergiColor();
        }

        public void makeEnergiColor()
        {
            for (int i = 0; i < GV.NrOfPlayers; i++)
                energyColor[i] = GM.MakeEnergyColor(startColor, i); 
        }

        private void setTimeFrameShift()
        {
            nextTimeFrameShift = GV.TotalGameTime + timeFrame;
        }

        public void Render(SpriteBatch spriteBatch)
        {
            // Reads the GV.currentPlayer entries of DrawPos and energyColor, so each player's view
            // needs its own Render call.
            spriteBatch.Draw(GT.AnimationTex[(int)atex][frame], DrawPos[GV.currentPlayer], null, energyColor[GV.currentPlayer], rotation, origin, scale, spriteEffect, 0);
        } 
    }
}
