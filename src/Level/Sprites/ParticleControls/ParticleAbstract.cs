/*
 * Base for particles, adding a frame counter, a direction and an end flag to the shared drawing
 * state. Subclasses implement Update(aniLength), stepping frameIndex once nextTimeFrameShift has
 * passed and setting endLoop when finished.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

using Robot_Platformer.Helpers;
using Robot_Platformer.Helpers.Graphics;

namespace Robot_Platformer.Level.Sprites.ParticleControls
{
    public abstract class ParticleAbstract : GraphicAbstract
    {
        protected int frameIndex = 0;
        /// <summary>
        /// Frame length in the units of GV.TotalGameTime, which the game loop grows by elapsed
        /// milliseconds, so 60 means one frame step about every 60 ms.
        /// </summary>
        protected float timeFrame = 60.0f;
        protected particleType pType;
        protected Vector2 dir;
        protected float nextTimeFrameShift;
        protected bool endLoop = false;

        public abstract void Update(int aniLength);

        public particleType PType { get { return pType; } set { this.pType = value; } }
        public Vector2 Dir { get { return this.dir; } }
        public int FrameIndex { get { return frameIndex; } }
        public bool EndLoop { get { return endLoop; } }

        public ParticleAbstract(particleType pType, Vector2 pos, Color color, float rotation, float scale, SpriteEffects spriteEffect) :
            base(pos, color, rotation, scale, spriteEffect) 
        { 
            this.pType = pType; 
        }

        protected void setTimeFrameShift()
        {
            this.nextTimeFrameShift = GV.TotalGameTime + this.timeFrame;
        }
    }
}
