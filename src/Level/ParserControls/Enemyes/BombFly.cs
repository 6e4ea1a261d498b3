/*
 * Sets the bomb-fly enemy's fixed parameters and, in GetE, builds an E_BompFly at a given position
 * from them.
 */
using Robot_Platformer.Level.Sprites.EnemyControls;
using Robot_Platformer.Helpers;
using Microsoft.Xna.Framework;

namespace Robot_Platformer.Level.ParserControls.Enemyes
{
    class BombFly :EnemyParserAbstract
    {
        public BombFly()
        {
            replayLoopFrame = 0;
            indexEnemy = EnemyType.BOMB_FLY;
            aniLength=23;
            collisionRect = new Rectangle(-20,15,40,45);
            scaleMin = scaleMax = 1000;
            energi = 20;
            centerPos = new Vector2(64,27);

            timeFrameMin = 20;
            timeFrameMax = 80;
            speed = 0.004f;
            pushStrength = 1f;
            touchDamage = 10;
            rotationHit = 0.4f;
        }
        public override EnemyAbstract GetE(Vector2 pos)
        {
            // Random.Next(20, 80) gives each fly a frame time of 20–79, so separate flies animate
            // out of step.
            return new E_BompFly(indexEnemy, pos, centerPos, collisionRect, 1,energi, aniLength,GM.random.Next(timeFrameMin,timeFrameMax), replayLoopFrame,speed,rotationHit,pushStrength,touchDamage);
        }
    }
}
