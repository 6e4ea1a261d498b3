/*
 * Drives an enemy that rests at its spawn point and chases the nearest living player who comes
 * within radius of that point or of the enemy. Each Update picks a target, steers the velocity
 * toward it or back home, fades the sprite while it overlaps bricks, caps the speed, moves,
 * advances the animation and checks collision against the target only. Within 5 units of home it
 * stops, holds animation frame 0 and switches to the smaller shield collision rectangle.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Robot_Platformer.Helpers;
using Robot_Platformer.Level.Sprites.BrickControls;
using Robot_Platformer.Level.Sprites.EnemyControls;
using Robot_Platformer.Level.Sprites.Players;

namespace Robot_Platformer.Level.Sprites.EnemyControls
{
    using BulletControls;
    using HeartControls;
    using ParticleControls;

    public class E_HidingAttack : EnemyAbstract
    {
        /// <summary>
        /// Spawn position the enemy returns to and hides at.
        /// </summary>
        Vector2 centerPos;
        float radius;
        /// <summary>
        /// flyColl is the collision rectangle while moving; shield_col replaces it while hiding.
        /// </summary>
        Rectangle flyColl;
        Rectangle shield_col;
        public E_HidingAttack(EnemyType indexEnemy, Vector2 pos, Vector2 originPos, Rectangle collisionRect, float scale, float energi, int aniLength, float timeFrame, int replayLoopFrame, 
            float speedReduction ,float radius, float rotationHit, float pushStrength, float touchDamage, Rectangle shield_col)
            : base(indexEnemy, pos, originPos, collisionRect, scale, energi, aniLength, timeFrame, replayLoopFrame, speedReduction, rotationHit, pushStrength, touchDamage,false)
        {
            this.centerPos = pos;
            this.radius = radius;
            this.flyColl = collisionRect;
            this.shield_col = shield_col;
        }

        
        public override void Load()
        {
            this.aniPlayer.Load();
        }
        public override void Unload()
        {
            this.aniPlayer.Unload();
        }
        public override void Update(ref BulletControl bulletControl, ref HeartControl itemAndGadjet, ref ParticleControl bulletParticle, ref PlayerControl[] player, ref BrickControl brickControl)
        {
            int SpesificPlayer;
            if (GV.NrOfPlayers == 1)
                SpesificPlayer = 0;
            else
            {
                // A player with negative energy gets a huge distance so the other player is
                // chosen; ties, including both players dead, go to player 1.
                float distP0 =GV.p_energy[0] >= 0? (player[0].Pos - this.pos).Length():1e+15f;
                float distP1 =GV.p_energy[1] >= 0? (player[1].Pos - this.pos).Length():1e+15f;
                SpesificPlayer = (distP0 < distP1) ? 0 : 1;
            }

            Vector2 between_dir = player[SpesificPlayer].Pos - this.centerPos;
            Vector2 dirCenterToPos = this.centerPos - this.pos;
            Vector2 dirPosToPlayer = player[SpesificPlayer].Pos - this.pos;

            this.sheild = false; //Sheild all over the body
            this.collisionRect = this.flyColl;
            if (between_dir.Length() < this.radius || dirPosToPlayer.Length() < this.radius)
            {
                dirPosToPlayer.Normalize();
                // Dividing by 1.015 damps the old velocity before adding a pull toward the player
                // plus a jitter of about 0.001 either way on each axis.
                this.dir /= 1.015f;
                this.dir += dirPosToPlayer * this.speed + new Vector2(GM.random.Next(-100, 100) / 100000f, GM.random.Next(-100, 100) / 100000f);

                //Middle
                if (player[SpesificPlayer].Pos.Y < this.pos.Y &&
                    this.pos.X < player[SpesificPlayer].Pos.X + GV.LevelSize &&
                    this.pos.X > player[SpesificPlayer].Pos.X - GV.LevelSize)
                {
                    // When the player is above the enemy and within GV.LevelSize horizontally, the
                    // horizontal speed gets an extra push of 0.010 times its normalized direction.
                    Vector2 dir = this.dir;
                    if (this.dir.Length() != 0)
                    {
                        dir.Normalize();
                        this.dir.X += dir.X * 0.010f;
                    }
                }
            }
            else if (dirCenterToPos.Length() > 5)
            {
                dirCenterToPos.Normalize();
                this.dir /= 1.01f;
                // Returning home uses weaker damping and four times the chase pull.
                this.dir += 4f * dirCenterToPos * this.speed;
            }
            else //Hide is openning
            {
                // Calling SetFrame on every call also restarts its timer, so the animation stays
                // on frame 0 while hiding.
                this.aniPlayer.SetFrame(0);
                this.dir = Vector2.Zero;
                this.sheild = true; //Sheild only in the head

                this.collisionRect = this.shield_col; //Sheild only in the head
            }

            Color c = this.aniPlayer.StartColor;
            // Alpha rises by 2 each call up to 254 or 255; inside bricks it also drops by 4 while
            // above 150, for a net fade of 2 per call until it hovers near 150.
            if(c.A< 254)
                c.A += 2;

            if (brickControl.BrickColRect(GM.RectAddVector(this.collisionRect, this.pos)) && c.A > 150)
                c.A -= 4;

            this.aniPlayer.StartColor = c;

            float len = this.dir.Length();
            // Speed is capped at 0.4 per unit of the 16.6 step, so one call moves the enemy at
            // most 6.64 units.
            if (len > 400 * 0.001f)
            {
                this.dir.Normalize();
                this.dir *= 400 * 0.001f;
            }

            this.pos += this.dir * 16.6F;

            this.aniPlayer.Update();

            this.CheckCollision(ref player[SpesificPlayer], ref bulletParticle);
        }
        public override void Render(SpriteBatch spriteBatch)
        {
            this.aniPlayer.Render(spriteBatch);
        }
    }
}
