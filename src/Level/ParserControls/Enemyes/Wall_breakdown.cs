/*
 * Defines the breakable wall enemy's fixed settings and creates an E_Wall_breakdown at a given
 * position from them.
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
    class Wall_breakdown : EnemyParserAbstract
    {
        public Wall_breakdown()
        {
            indexEnemy = EnemyType.WALL_BREAK;
            aniLength = 15;

            // Spans x from -214 to 16 and y from -26 to 26, so the box reaches mostly to the left
            // of the position, lining up with the 214 horizontal offset in centerPos.
            collisionRect = new Rectangle(-214,-26,230,52);
            energi = 20;
            centerPos = new Vector2(214, 32);
            timeFrameMin = 30;
            timeFrameMax = 60;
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

            // The time frame is drawn from 30 to 59 because the upper bound is exclusive; scale is
            // passed as 1.
            return new E_Wall_breakdown(indexEnemy, pos, centerPos, collisionRect, 1, energi, aniLength, GM.random.Next(timeFrameMin, timeFrameMax), replayLoopFrame, pushStrength, touchDamage);
            
                                                
        }

       
    }
}
