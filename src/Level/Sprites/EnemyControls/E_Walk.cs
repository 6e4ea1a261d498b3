/*
 * Runs a ground enemy that walks along dirWalk with no momentum. It turns at wall bricks, at
 * random on other touched bricks, and, unless walkOverEdge is set, at ledges. It fades while on
 * fire bricks and shoots only off fire. It may also steer toward the nearer living player when
 * that player is below it. Update runs in order: choose target, move, resolve bricks through
 * BrickColRects, fade, check contact, shoot, chase, ledge check, then set facing from the final
 * walk direction.
 */
using System;
using Microsoft.Xna.Framework;
using System.Collections.Generic;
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
  
    public class E_Walk : EnemyAbstract
    {
        #region Declaration

        /// <summary>
        /// Per-frame walk vector, scaled by 16.6 when moving. Only the sign of its X component is
        /// ever changed.
        /// </summary>
        private Vector2 dirWalk;

        /// <summary>
        /// walk_chase is the chance per update of steering toward the target. walk_turnWal is the
        /// chance, per touched non-wall brick, of turning around.
        /// </summary>
        private float walk_chase;
        private float walk_turnWal;
        private bool walkOverEdge;

        protected float shoot_prop;
        protected float shoot_speed;
        /// <summary>
        /// Largest aim rotation in thousandths of a radian. It must not be negative, because
        /// Random.Next throws when its minimum exceeds its maximum.
        /// </summary>
        protected int shoot_offset;
        protected float shoot_damage;
        protected float shoot_pushStrength;

        /// <summary>
        /// Probe rectangle for the ledge check, rebuilt on each update.
        /// </summary>
        private Rectangle tempR;
        #endregion

        public E_Walk(EnemyType indexEnemy, Vector2 pos, Vector2 originPos, Rectangle collisionRect, float scale,
            float energi, int aniLength, float timeFrame, int replayLoopFrame, Vector2 dirWalk, float speedReduction,
            float rotationHit, float pushStrength, float touchDamage,
            float shoot_prop, float shoot_speed, int shoot_offset, float shoot_damage, float shoot_pushStrength,
            float walk_chase, float walk_turnWal, bool walkOverEdge, bool shield)
            : base(indexEnemy, pos, originPos, collisionRect, scale, energi, aniLength, timeFrame, 
            replayLoopFrame, speedReduction, rotationHit, pushStrength, touchDamage, shield)
        {
            this.dirWalk = dirWalk;

            this.walk_chase = walk_chase;
            this.walk_turnWal = walk_turnWal;

            this.shoot_prop = shoot_prop;
            this.shoot_speed = shoot_speed;
            this.shoot_offset = shoot_offset;
            this.shoot_damage = shoot_damage;
            this.shoot_pushStrength = shoot_pushStrength;

            this.walkOverEdge = walkOverEdge;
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
                float dist0 = GV.p_energy[0] < 0 ? 1e15f : (player[0].Pos - pos).Length();
                float dist1 = GV.p_energy[1] < 0 ? 1e15f : (player[1].Pos - pos).Length();

                index = dist0 < dist1 ? 0 : 1;
            }

            aniPlayer.Update();

            // dir is cleared each frame, so the walker keeps no momentum, unlike the flying
            // enemies.
            dir = Vector2.Zero;
            dir += dirWalk * 16.6f;

            pos += dir;

            // The color is copied, adjusted by the fade rules below, and written back after the
            // brick loop.
            Color tempColor = aniPlayer.StartColor;
            // Alpha rises by 2 each frame up to 254, letting the enemy fade back in after a
            // fire tile.
            if (tempColor.A < 254) tempColor.A += 2;

            bool endWalk = false;
            bool walkOnFire = false;
            if ( !endWalk )
            {
                // pos is passed by ref, so this call may move the enemy while it returns the
                // bricks touched.
                List<Brick> bricks = brickControl.BrickColRects(GM.RectAddVector(collisionRect, pos), ref pos, -collisionRect.Right, -collisionRect.Left + GV.LevelSize, -collisionRect.Bottom, -collisionRect.Top + GV.LevelSize, false);

                for (int i = 0; i < bricks.Count; ++i)
                {
                    // A wall push (LEFT or RIGHT) always turns the walker; any other touched
                    // brick turns it with chance walk_turnWal per frame.
                    if (bricks[i].Type == (int)brickType.LEFT || bricks[i].Type == (int)brickType.RIGHT || (GM.random.Next(1000) / 1000f < walk_turnWal))
                    {
                        endWalk= true;
                        // Turning stops the scan, so a fire brick later in the list is not seen on
                        // that frame.
                        dirWalk.X = -dirWalk.X;
                        break;
                    }

                    if (bricks[i].Type == (int)brickType.FIRE)
                    {
                        // On fire the enemy fades by 4 per frame, down to about 150 alpha,
                        // and stops shooting.
                        if ( tempColor.A > 150 ) tempColor.A -= 4;
                        walkOnFire = true;
                    }
                }
            }

            aniPlayer.StartColor = tempColor;
            CheckCollision(ref player[index], ref bulletParticle);

            // Standing on fire suppresses shooting for that frame.
            if (!walkOnFire) UpdateShooter(ref bulletControl, ref player[index]);

            // Chasing is skipped on a frame that already turned. It happens only when the target's
            // Y is greater than the enemy's, with chance walk_chase. It keeps the walk speed and
            // only sets the sign toward the player.
            if ( !endWalk && player[index].Pos.Y > pos.Y && (GM.random.Next(10000) / 10000f < walk_chase)) 
            {
                if (player[index].Pos.X > pos.X) 
                    dirWalk.X = Math.Abs(dirWalk.X); 
                else 
                    dirWalk.X = -Math.Abs(dirWalk.X);
            }

            if ( !walkOverEdge )
            {
                // The ledge probe is a 20 by 20 box placed 128 units below pos, just ahead of the
                // collision box in the walk direction. With width 40 it starts at pos.X + 20 when
                // walking right and at pos.X - 40 when walking left. The walker turns when no
                // brick lies under the probe.
                tempR = new Rectangle(0, 128, 20, 20);
                tempR = GM.RectAddVector(tempR, pos);
                if (dirWalk.X > 0) tempR.X += collisionRect.Width / 2; else tempR.X -= (collisionRect.Width / 2 + tempR.Width);
                if (!brickControl.BrickColRect(tempR)) dirWalk.X = -dirWalk.X;
            }

            // The sprite is drawn unflipped when walking left and flipped when walking right.
            aniPlayer.SpriteEffect = dirWalk.X < 0 ? SpriteEffects.None : SpriteEffects.FlipHorizontally;
        }

        /// <summary>
        /// Same firing rule as the shooting fly, but the aim spread comes from shoot_offset. For
        /// example, 100 gives -0.1 to 0.099 radians. Bullet scale is the damage divided by 100,
        /// clamped to 0.12 through 0.25.
        /// </summary>
        protected void UpdateShooter(ref BulletControl bulletControl, ref PlayerControl player)
        {
            if (shoot_prop > GM.random.Next(10000) / 10000f)
            {
                Vector2 dirShoot = Vector2.Transform(player.Pos - pos, Matrix.CreateRotationZ(GM.random.Next(-shoot_offset, shoot_offset) / 1000f));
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
