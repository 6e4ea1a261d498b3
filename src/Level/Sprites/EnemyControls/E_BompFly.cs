/*
 * Flying enemy that picks the nearest player with non-negative energy on each update, steers
 * toward a point above that player and drops bullets. Update damps the old velocity, adds a pull
 * toward the target plus a little random jitter, caps the speed and then moves, so speed builds up
 * over several updates. Its alpha rises over time and falls while it overlaps bricks.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Robot_Platformer.Helpers;
using Robot_Platformer.Level.Sprites.BrickControls;
using Robot_Platformer.Level.Sprites.Players;
using Robot_Platformer.Level.Sprites.BulletControls;
using Robot_Platformer.Level.Sprites.ParticleControls;
using Robot_Platformer.Level.Sprites.HeartControls;

namespace Robot_Platformer.Level.Sprites.EnemyControls
{
    public class E_BompFly : EnemyAbstract
    {
        public E_BompFly(EnemyType indexEnemy, Vector2 pos, Vector2 originPos, Rectangle collisionRect, float scale, float energi, int aniLength, float timeFrame, int replayLoopFrame, float speedReduction, float rotationHit, float pushStrength, float touchDamage)
            : base(indexEnemy, pos, originPos, collisionRect, scale, energi, aniLength, timeFrame, replayLoopFrame, speedReduction, rotationHit, pushStrength, touchDamage, false)
        {
        }
        public override void Load()
        {
            aniPlayer.Load();
        }
        public override void Unload()
        {
            aniPlayer.Unload();
        }
               public override void Update(ref BulletControl bulletControl, ref HeartControl itemAndGadjet, ref ParticleControl bulletParticle, ref PlayerControl[] player, ref BrickControl brickControl)
        {

            int plrIndex;
            // With one player, index 0 is used without checks. Otherwise a player with negative
            // energy gets a distance of 1e15 so the other player wins, and a tie, including both
            // being negative, picks index 1.
            if (GV.NrOfPlayers == 1)
                plrIndex = 0;
            else
            {
               
                // find closest player!
                float distP1 = (GV.p_energy[0] >= 0) ? (player[0].Pos - pos).Length() : 1e+15f;
                float distP2 = (GV.p_energy[1] >= 0) ? (player[1].Pos - pos).Length() : 1e+15f;
                plrIndex = (distP1 < distP2) ? 0 : 1;
            }

            // Aims 180 units toward negative Y from the player; after normalizing, only the
            // direction counts.
            Vector2 dirTemp = (player[plrIndex].Pos + new Vector2(0, -180)) - pos;
            
            dirTemp.Normalize();
            // Decays the velocity by about 1.5% per update, so a speed of 0.6 drops to about 0.591
            // before the new pull is added.
            dir /= 1.015f;
            // random.Next(-500, 500) returns -500 to 499, so each jitter component lies between
            // -0.005 and 0.00499.
            dir += dirTemp * speed + new Vector2(GM.random.Next(-500, 500) / 100000f, GM.random.Next(-500, 500) / 100000f);

            // When the player is above the enemy and within GV.LevelSize on either side, X gets an
            // extra 0.01 in its own direction. The length check avoids normalizing a zero vector.
            if ((player[plrIndex].Pos.Y < pos.Y && pos.X < player[plrIndex].Pos.X + GV.LevelSize) && pos.X > player[plrIndex].Pos.X - GV.LevelSize)
                {
                    var dirCheck = dir;

                    if (dir.Length() != 0)
                    {
                        dirCheck.Normalize();
                        dir.X += dirCheck.X * 0.01f;
                    }
                }

            var color = aniPlayer.StartColor;
            // Alpha rises by 2 per update up to 255: 253 becomes 255, and 254 stays as it is.
            if (color.A < 254) color.A += 2;

            // Inside bricks, the 4 taken here outweighs the 2 added above, a net loss of 2 per
            // update, until alpha hovers near 100.
            if (brickControl.BrickColRect(GM.RectAddVector(collisionRect, pos)) && color.A > 100)
            {
                color.A -= 4;
            }

            aniPlayer.StartColor = color;

            float length = dir.Length();
            // Caps the speed at 0.6, so the move below covers at most 0.6 × 16.6 = 9.96 units per
            // update.
            if (length > 0.6f)
            {
                dir.Normalize();
                dir *= 0.6f;
            }

            pos += dir * 16.6f;

            aniPlayer.Update();
            CheckCollision(ref player[plrIndex], ref bulletParticle);
            UpdateShooter(ref bulletControl, ref player[plrIndex]);
        }
        protected  void UpdateShooter(ref BulletControl bulletControl, ref PlayerControl player)
        {
            float showPerUpdate = 0.01f;
            float speedBullet = 0.2f;
            float timeBullet = 60;
            float radiusBullet = 0.1f;

                        // Next(10000)/10000 lies between 0 and 0.9999 and is below 0.01 only for
                        // the 100 values under 100, which gives a 1% chance per update.
                        if (showPerUpdate > GM.random.Next(10000) / 10000f)
                        {
                            Vector2 dirB = new Vector2(0, 1);
                            float scale = 0.25f;
                            bulletControl.Add_E_Bullet(new Bullet(pos, dirB * speedBullet, 0, Color.Red, scale, timeBullet, radiusBullet));
                        }
        }
        public override void Render(SpriteBatch spriteBatch)
        {
            aniPlayer.Render(spriteBatch);
        }
    }
}
