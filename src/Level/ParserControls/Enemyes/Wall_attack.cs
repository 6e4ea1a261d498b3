/*
 * Supplies the preset values for the downward wall-attack enemy and builds an E_Wall_attack from
 * them at a requested position.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Robot_Platformer.Level.Sprites.EnemyControls;
using Robot_Platformer.Level.Sprites.BulletControls;
using Robot_Platformer.Helpers;
using Robot_Platformer.Level.Sprites;
using Robot_Platformer.Level.Sprites.Players;
using Robot_Platformer.Level.Sprites.ParticleControls;
using Robot_Platformer.Level.Sprites.HeartControls;
using Robot_Platformer.Level.Sprites.BrickControls;

namespace Robot_Platformer.Level.ParserControls.Enemyes
{
    class Wall_attack : EnemyParserAbstract
    {
       

        public Wall_attack()
        {
            indexEnemy = EnemyType.WALL_ATTACK_DOWN;
            aniLength = 23;

            // A zero-sized rectangle, so this enemy has no collision area of its own.
            collisionRect = new Rectangle(0,0,0,0);
            energi = 20;
            centerPos = new Vector2(32,32);
            timeFrameMin = 80;
            timeFrameMax = 160;
            pushStrength = 0.0f;
            touchDamage = 100;
            rotationHit = 0;

            warkDir = new Vector2(0.08f, 0.15f);

            walk_chase = 0.01f;
            walk_turnWal = 0.001f;
        }

      

        public override EnemyAbstract GetE(Vector2 pos)
        {

            Color col = Color.White;

            // Each instance draws its time frame from 80 to 159, since the upper bound of
            // Random.Next is excluded; scale is always 1, and only push strength and touch damage
            // follow the timing values.
            return  new E_Wall_attack(indexEnemy, pos, centerPos, collisionRect, 1, energi, aniLength, GM.random.Next(timeFrameMin, timeFrameMax), replayLoopFrame, pushStrength, touchDamage);
                                                
        }
    }
}
