/*
 * Runs a flying enemy that moves like the chaos fly, jittering inside a circle around its spawn
 * point, and also fires red bullets at the nearest living player. Each Update picks the target,
 * advances the animation and takes a random-walk step, reverting the step when it touches a brick
 * or leaves the radius. It then checks contact damage and finally calls UpdateShooter on the same
 * target. Bullets are handed to BulletControl through Add_E_Bullet.
 */
using System;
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
    public class E_ShootFly: EnemyAbstract
    {
        #region Declaration

        private Vector2 centerPos;
        private float radius;

        /// <summary>
        /// shoot_prop is the chance of firing on each update, compared against a value from 0 to
        /// 0.9999.
        /// </summary>
        protected float shoot_prop;
        protected float shoot_speed;
        protected float shoot_damage;
        protected float shoot_pushStrength;

        #endregion

        public E_ShootFly(EnemyType indexEnemy, Vector2 pos, Vector2 originPos, Rectangle collisionRect, float scale,
            float energi, int aniLength, float timeFrame, int replayLoopFrame, float speed, float radius, 
            float rotationHit, float pushStrength, float touchDamage,
            float shoot_prop, float shoot_speed, float shoot_damage, float shoot_pushStrength)
            : base(indexEnemy, pos, originPos, collisionRect, scale, energi, aniLength, timeFrame, 
            replayLoopFrame, speed, rotationHit, pushStrength, touchDamage, false)
        {
            centerPos = pos;
            this.radius = radius;

            aniPlayer.SpriteEffect = GM.random.Next(100) < 50 ? SpriteEffects.None : SpriteEffects.FlipHorizontally;

            this.shoot_prop = shoot_prop;
            this.shoot_speed = shoot_speed;
            this.shoot_damage = shoot_damage;
            this.shoot_pushStrength = shoot_pushStrength;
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
                // targeted. Ties pick player 1.
                float dist0 = GV.p_energy[0] < 0 ? 1e15f : (player[0].Pos - pos).Length();
                float dist1 = GV.p_energy[1] < 0 ? 1e15f : (player[1].Pos - pos).Length();

                index = dist0 < dist1 ? 0 : 1;
            }

            aniPlayer.Update();

            // The impulse adds to the existing velocity, so the drift builds up until a blocked
            // step zeroes it.
            dir += new Vector2(GM.random.Next(-100, 100), GM.random.Next(-100, 100)) * speed;

            pos += dir * 16.6f;

            // Reverting the whole step keeps the fly out of bricks and inside its circle.
            if (brickControl.BrickColRect(GM.RectAddVector(collisionRect, pos)) || (pos - centerPos).Length() > radius)
            {
                pos -= dir * 16.6f;
                dir = Vector2.Zero;
            }

            CheckCollision(ref player[index], ref bulletParticle);

            // The same player chosen for contact damage is the one aimed at.
            UpdateShooter(ref bulletControl, ref player[index]);
        }

        /// <summary>
        /// With shoot_prop 0.01 a bullet fires on about 1 update in 100. The aim is the direction
        /// to the player, turned by -0.1 to 0.099 radians. Bullet scale is the damage divided by
        /// 100 and clamped to 0.12 through 0.25: damage 20 gives 0.2, damage 5 gives 0.12 and
        /// damage 40 gives 0.25.
        /// </summary>
        protected void UpdateShooter(ref BulletControl bulletControl, ref PlayerControl player)
        {
            if (shoot_prop > GM.random.Next(10000) / 10000f)
            {
                Vector2 dirShoot = Vector2.Transform(player.Pos - pos, Matrix.CreateRotationZ(GM.random.Next(-100, 100) / 1000f));
                dirShoot.Normalize();

                float scale = shoot_damage / 100f;
                if (scale < 0.12f) scale = 0.12f;
                else if (scale > 0.25f) scale = 0.25f;

                bulletControl.Add_E_Bullet(new Bullet(pos, dirShoot * shoot_speed, 0f, Color.Red, scale, shoot_damage, shoot_pushStrength));
            }
        }

        public override void Render(SpriteBatch spriteBatch)
        {
            aniPlayer.Render(spriteBatch);
        }
        
    }

}
