/*
 * Wraps one animation player for a robot's head and exposes its rotation, colors and per-player
 * draw positions. hitHead cuts the frame time to 0.01 so the animation races. Each Update then
 * adds 0.05 to the frame time until it passes 100, gradually slowing the animation again, before
 * stepping the animation.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Robot_Platformer.Level.Sprites.Players;
using Robot_Platformer.Level.Sprites.BulletControls;
using Microsoft.Xna.Framework.Audio;
using Robot_Platformer.Level.Sprites.ParticleControls;
using Microsoft.Xna.Framework.Content;
using Robot_Platformer.Helpers;
using Robot_Platformer.Helpers.Graphics;


namespace Robot_Platformer.Level.Sprites
{
    public class HeadAni
    {
        #region Declaration

        private Vector2 pos;

        private AnimationPlayerPlayer aniPlayHead;

        private enum spirit { HAPPY = 0, NORMAL = 1, ANGRY = 2, SHOOT = 3}
        #endregion

        #region GetSetToMethods
        public float Rotation { get { return aniPlayHead.Rotation; } set { aniPlayHead.Rotation = value; } }
        public Color[] Color { get { return aniPlayHead.EnergyColor; } set { aniPlayHead.EnergyColor = value; } }

        /// <summary>
        /// Reads and writes the slot of GV.currentPlayer, so the result depends on which player is
        /// current when it is used.
        /// </summary>
        public Vector2 AniPlayHeadPos { get { return aniPlayHead.DrawPos[GV.currentPlayer]; } set { aniPlayHead.DrawPos[GV.currentPlayer] = value; } }
        /// <summary>
        /// Flipping the sprite also negates the rotation, so the head keeps tilting the same way on
        /// screen; setting the same effect again leaves rotation alone.
        /// </summary>
        public SpriteEffects SpriteEffects { set { if ( aniPlayHead.SpriteEffect != value ) aniPlayHead.Rotation = -aniPlayHead.Rotation; aniPlayHead.SpriteEffect = value; } }
        
        public Color StartColor { set { aniPlayHead.StartColor = value; } }
        #endregion

        public HeadAni(Vector2 pos, Vector2 origon, Color color, aTex ax)
        {
            this.pos = pos;

            aniPlayHead = new AnimationPlayerPlayer(pos, color, 0f, origon, 1f, SpriteEffects.None, ax, 0, 0.01f, 0, true, 31);
        }

        public void hitHead()
        {
            aniPlayHead.TimeFrame = 0.01f;
        }

        public void setOtherHead(Vector2 otherPos, int otherPlayerNr)
        {
            aniPlayHead.DrawPos[otherPlayerNr] = otherPos;
        }

        #region load, unload, update & render
        public void Load()
        { aniPlayHead.Load(); }
        public void Update()
        {
            // From 0.01 the frame time needs about 2000 updates to climb back to 100.
            if (aniPlayHead.TimeFrame < 100)
                aniPlayHead.TimeFrame += 0.05f;
            aniPlayHead.Update(); 
        }
        public void Render(SpriteBatch spriteBatch)
        { aniPlayHead.Render(spriteBatch); }
        #endregion
        
    }

}
