using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

using Robot_Platformer.Helpers;

namespace Robot_Platformer.Level.Sprites.ParticleControls
{
    /// <summary>
    /// Floating text particle: types below EXPLOSION_FIRE grow and fade out, and other types step
    /// through animation frames.
    /// </summary>
    public class Text : ParticleAbstract
    {
        private byte countDownColor = 1;

        public Text(particleType pType, Vector2 pos, Color color, float scale, int countDownColor) : 
            base(pType, pos, color, 0.0f, scale, SpriteEffects.None)
        {
            // This is the alpha taken off each update; the int is cut down to a byte.
            this.countDownColor = (byte)countDownColor;

            endLoop = false;
            this.setTimeFrameShift();
        }

        public override void Update(int aniLength)
        {
            if (pType < particleType.EXPLOSION_FIRE)
            {
                this.scale += 0.01f;

                // Alpha is a byte, so stopping once alpha is at most countDownColor keeps it from
                // wrapping past zero; for example, 255 with a step of 5 ends at alpha 5.
                startColor.A -= countDownColor;
                if (startColor.A <= countDownColor)
                    endLoop = true;
            }
            else
            {
                if(nextTimeFrameShift < GV.TotalGameTime)
                {
                    // Resets the next left or right frameinpx
                    this.setTimeFrameShift();
                    
                    // Update the frame
                    frameIndex++;
                    // The particle ends when the frame index reaches aniLength, so the last frame
                    // shown is aniLength-1.
                    this.endLoop = frameIndex == aniLength;
                }
            }
        }
    }
}
