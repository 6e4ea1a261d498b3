/*
 * Holds the settings for the monster-attack enemy type. GetE places an E_MonsterAttack 5 units
 * above the given position, with a scale drawn from scaleMin..scaleMax divided by 1000 and a
 * random frame time.
 */
using Microsoft.Xna.Framework;
using Robot_Platformer.Level.Sprites.EnemyControls;
using Robot_Platformer.Helpers;
using Microsoft.Xna.Framework.Graphics;

namespace Robot_Platformer.Level.ParserControls.Enemyes
{
    class MonsterAttack : EnemyParserAbstract
    {
        public MonsterAttack() :
            base()
        {
            indexEnemy = EnemyType.MONSTER_ATTACK;
            aniLength = 23;
            collisionRect = new Rectangle(-32, -32, 64, 64);
            // Both bounds are 1000, so the draw in GetE always gives 1000, and 1000 / 1000 gives a
            // scale of exactly 1.
            scaleMin = scaleMax = 1000;
            energi = 20;
            centerPos = new Vector2(64, 64);
            timeFrameMin = 40;
            timeFrameMax = 80;
            speed = 0.002f;
            radius = 300;
            pushStrength = 1;
            touchDamage = 20;
            rotationHit = 0.4f;
        }

        public override EnemyAbstract GetE(Vector2 pos)
        {
            // Subtracting 5 from y lifts the spawn point, and the scale bounds are in thousandths.
            return new E_MonsterAttack(indexEnemy, (pos + new Vector2(0, -5)), 
                centerPos, collisionRect, GM.random.Next(scaleMin, scaleMax) / 1000.0f, energi, aniLength, 
                GM.random.Next(timeFrameMin, timeFrameMax), replayLoopFrame, speed, rotationHit, pushStrength, touchDamage);
        }

    }
}
