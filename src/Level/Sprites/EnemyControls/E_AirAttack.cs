/*
 * Runs an enemy that is invisible and shielded until a player comes close. Each Update tests
 * collisions with every player, then picks the nearest living player as the target. As that player
 * approaches, the sprite fades in, and the shield is dropped anywhere within 200 units.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Robot_Platformer.Level.Sprites.BulletControls;
using Robot_Platformer.Level.Sprites.HeartControls;
using Robot_Platformer.Level.Sprites.ParticleControls;
using Robot_Platformer.Level.Sprites.BrickControls;
using Robot_Platformer.Level.Sprites.Players;
using Robot_Platformer.Helpers;

namespace Robot_Platformer.Level.Sprites.EnemyControls
{
    public class E_AirAttack : EnemyAbstract
    {

        public E_AirAttack(EnemyType indexEnemy, Vector2 pos, Vector2 originPos, Rectangle collisionRect, float scale, float energi,
            int aniLength, float timeFrame, int replayLoopFrame, float speed, float rotationHit, float pushStrength, float touchDamage) :
            base(indexEnemy, pos, originPos, collisionRect, scale, energi, aniLength, timeFrame, replayLoopFrame, speed, rotationHit,
            pushStrength, touchDamage, true)
        {
            // The facing is picked at random, about half the time each way.
            aniPlayer.SpriteEffect = GM.random.Next(100) < 50 ? SpriteEffects.None : SpriteEffects.FlipHorizontally;
            aniPlayer.Loop = true;
            // The sprite starts with zero alpha, so it is invisible until Update raises it.
            Color color = new Color(1, 1, 1, 0);
            aniPlayer.Color = color;
        }

        public override void Load()
        {
            aniPlayer.Load();
        }
        public override void Unload()
        {
            aniPlayer.Unload();
        }

        public override void Update(ref BulletControl bulletControl, ref HeartControl itemAndGadjet, ref ParticleControl bulletParticle, ref PlayerControl[] player,
            ref BrickControl brickControl)
        {
            // Reset to shielded every frame; the distance check below is the only thing that
            // clears it.
            sheild = true;

            int targetPlayer = 0;
            if (GV.NrOfPlayers == 1)
            {
                CheckCollision(ref player[0], ref bulletParticle);
            }
            else
            {
                CheckCollision(ref player[0], ref bulletParticle);
                CheckCollision(ref player[1], ref bulletParticle);

                // A player with negative energy gets a huge distance so they are never targeted.
                // If both have negative energy the distances tie and player 1 is chosen.
                float d1 = GV.p_energy[0] >= 0 ? (player[0].Pos - pos).Length() : 1e15f;
                float d2 = GV.p_energy[1] >= 0 ? (player[1].Pos - pos).Length() : 1e15f;

                targetPlayer = d1 < d2 ? 0 : 1;
            }

            // Color is a struct, so the copy is changed and then written back through the
            // property.
            Color StartColor = aniPlayer.StartColor;

            float dist = (player[targetPlayer].Pos - pos).Length();
            if (dist < 200)
            {
                // Example: dist 0 gives (1 - 0.25) × 250 = 187; dist 100 gives 62; dist 150 or
                // more gives 0. So the enemy is visible only inside 150, yet unshielded anywhere
                // under 200.
                StartColor.A = (byte)System.Math.Max(0, (1 - (dist + 50) / 200.0f) * 250);
                sheild = false;
            }
            else StartColor.A = 0;

            aniPlayer.StartColor = StartColor;
            aniPlayer.EnergyColor[0] = StartColor;
            // The second energy colour exists only in two-player mode, so it is written only then.
            if (GV.NrOfPlayers == 2)
                aniPlayer.EnergyColor[1] = StartColor;

            aniPlayer.Update();
        }

        public override void Render(SpriteBatch spriteBatch)
        {
            aniPlayer.Render(spriteBatch);
        }
    }
}
