/*
 * Runs an enemy that jitters randomly inside a circle around its spawn point and hurts the nearest
 * living player by touch. Each Update first chooses the target player, then advances the
 * animation. It then adds a random impulse to the accumulated velocity and moves, undoing the step
 * when it hits a brick or leaves the circle. Finally it checks contact with the target. Load,
 * Unload and Render forward to the animation player.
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
using Robot_Platformer.Level.Sprites.HeartControls;
using Robot_Platformer.Level.Sprites.BrickControls;


namespace Robot_Platformer.Level.Sprites.EnemyControls
{
    public class E_ChaosFly: EnemyAbstract
    {
        #region Declaration

        /// <summary>
        /// centerPos is the spawn point, and radius is the largest distance the fly may move from
        /// it.
        /// </summary>
        private Vector2 centerPos;
        private float radius;

        protected float shoot_prop;
        protected float shoot_speed;
        protected float shoot_damage;
        protected float shoot_pushStrength;

        #endregion

        public E_ChaosFly(EnemyType indexEnemy, Vector2 pos, Vector2 originPos, Rectangle collisionRect, float scale,
            float energi, int aniLength, float timeFrame, int replayLoopFrame, float speed, float radius, 
            float rotationHit, float pushStrength, float touchDamage)
            : base(indexEnemy, pos, originPos, collisionRect, scale, energi, aniLength, timeFrame, 
            replayLoopFrame, speed, rotationHit, pushStrength, touchDamage, false)
        {
            centerPos = pos;
            this.radius = radius;

            // Picks either facing with equal chance.
            aniPlayer.SpriteEffect = GM.random.Next(100) < 50 ? SpriteEffects.None : SpriteEffects.FlipHorizontally;
        }

        public override void Load()
        {
            aniPlayer.Load();
        }

        public override void Unload()
        {
            aniPlayer.Unload();
        }

        public override void Update(ref BulletControl bulletControl, ref HeartControl itemAndGadjet, 
            ref ParticleControl bulletParticle, ref PlayerControl[] player, ref BrickControl brickControl)
        {
            int index;
            if (GV.NrOfPlayers == 1)
            {
                index = 0;
            }
            else
            {
                // A player with negative energy counts as 1e15 away, so the other player is
                // chosen. Ties, including both players being out, pick player 1.
                float dist0 = GV.p_energy[0] < 0 ? 1e15f : (player[0].Pos - pos).Length();
                float dist1 = GV.p_energy[1] < 0 ? 1e15f : (player[1].Pos - pos).Length();

                index = dist0 < dist1 ? 0 : 1;
            }

            aniPlayer.Update();

            // dir accumulates, so the velocity random-walks from frame to frame until a blocked
            // step resets it. Next(-100, 100) returns -100 through 99.
            dir += new Vector2(GM.random.Next(-100, 100), GM.random.Next(-100, 100)) * speed;

            pos += dir * 16.6f;

            // A blocked step is reverted and the velocity zeroed instead of bouncing, so the fly
            // restarts from rest.
            if (brickControl.BrickColRect(GM.RectAddVector(collisionRect, pos)) || (pos - centerPos).Length() > radius)
            {
                pos -= dir * 16.6f;
                dir = Vector2.Zero;
            }

            CheckCollision(ref player[index], ref bulletParticle);
        }

        public override void Render(SpriteBatch spriteBatch)
        {
            aniPlayer.Render(spriteBatch);
        }
        
    }

}
