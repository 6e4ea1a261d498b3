/*
 * Holds the fixed settings for the spring robot enemy and turns them into an E_SPRING instance at
 * a given position through GetE.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Robot_Platformer.Level.Sprites.EnemyControls;
using Robot_Platformer.Helpers;

namespace Robot_Platformer.Level.ParserControls.Enemyes
{
    class RobotSpring : EnemyParserAbstract
    {
        public float shoot_prop;
        public int shoot_offset;
        public float shoot_speed;
        public float shoot_Damage;
        public float shoot_pushStrength;
        public Color shoot_color = Color.White;

        public RobotSpring()
        {
            indexEnemy = EnemyType.ROBOT_SPRING;
            aniLength = 23;

            // A 90 by 90 box running from -45 to 45 on each axis around the enemy position.
            collisionRect = new Rectangle(-45, -45, 90, 90);
            energi = 20;
            centerPos = new Vector2(64, 64);
            timeFrameMin = 20;
            timeFrameMax = 120;
            speed = 0.0001f;
            radius = 3000;
            pushStrength = 1;
            touchDamage = 100;
            rotationHit = 0.2f;

            shoot_prop = 0.00000000000000000001f;
            shoot_offset = 1000;
            shoot_speed = 0.4f;
            shoot_Damage = 10;
            shoot_pushStrength = 1.0f;
        }

        public override EnemyAbstract GetE(Vector2 pos)
        {
           // Random.Next excludes its upper bound, so each spawned robot gets a time frame from 20
           // to 119; scale is fixed at 1 and replayLoopFrame comes from the base class.
           return new E_SPRING(indexEnemy, pos, centerPos, collisionRect, 1, energi, aniLength, GM.random.Next(timeFrameMin, timeFrameMax), replayLoopFrame, 
               speed, 
               radius,
               rotationHit, pushStrength, touchDamage);
               
        }
    }
}
