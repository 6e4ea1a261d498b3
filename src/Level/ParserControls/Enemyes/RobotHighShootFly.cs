/*
 * Describes one flying, shooting enemy type as fixed tuning values and builds a fresh E_ShootFly
 * from them on each GetE call. A random scale and frame time are drawn per spawn, so copies of the
 * enemy differ slightly.
 */
using Microsoft.Xna.Framework;
using Robot_Platformer.Helpers;
using Robot_Platformer.Level.Sprites.EnemyControls;


namespace Robot_Platformer.Level.ParserControls.Enemyes
{
    class RobotHighShootFly : EnemyParserAbstract
    {
        public float shoot_prop = 0.0f;
        public float shoot_speed = 0.0f;
        public float shoot_Damage = 0.0f;
        public float shoot_pushStrength = 0.0f;
        public Color shoot_color = Color.White;

        public RobotHighShootFly()
        {
            indexEnemy = EnemyType.ROBOT_CHAOS_FLY_SHOOT;
            aniLength = 23;
            collisionRect = new Rectangle(-20, 20, 40, 75);
            scaleMin = 900;
            scaleMax = 1000;
            energi = 10;
            centerPos = new Vector2(64, 5);
            timeFrameMin = 40;
            timeFrameMax = 85;
            
            speed = 0.0001f;
            radius = 8;
            pushStrength = 1;
            touchDamage = 10;
            rotationHit = 0.2f;

            // The shooting values follow the touch values in the E_ShootFly call, in the order
            // prop, speed, damage, push strength; shoot_color is not passed.
            shoot_prop = 0.05f;
            shoot_speed = 0.6f;
            shoot_Damage = 10;
            shoot_pushStrength = 0.2f;
        }
        /// <summary>
        /// Random.Next excludes its upper bound, so scale is 900 to 999 divided by 1000, that is
        /// 0.9 to 0.999, and the frame time is 40 to 84.
        /// </summary>
        public override EnemyAbstract GetE(Vector2 pos)
        {
            return new E_ShootFly(indexEnemy, pos, centerPos, collisionRect, GM.random.Next(scaleMin, scaleMax) / 1000f, energi, aniLength
                , GM.random.Next(timeFrameMin, timeFrameMax), replayLoopFrame
                , speed, radius, rotationHit, pushStrength, touchDamage , shoot_prop , shoot_speed , shoot_Damage , shoot_pushStrength);
        }
    }
}
