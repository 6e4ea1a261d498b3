/*
 * Describes one kind of flying enemy and spawns it. The constructor fills the inherited spawn
 * settings and its own shot settings, and GetE builds a new E_ChaosFly at the given position from
 * those settings for each spawn.
 */
using Robot_Platformer.Level.ParserControls.Enemyes;
using Robot_Platformer.Helpers;
using Robot_Platformer.Level.Sprites.EnemyControls;
using Microsoft.Xna.Framework;

namespace Robot_Platformer.Level.ParserControls.Enemyes
{
    class RobotHighFly_001 : EnemyParserAbstract
    {
        public float shoot_prop;
        public int shoot_offset;
        public float shoot_speed;
        public float shoot_Damage;
        public float shoot_pushStrength;
        public Color shoot_color = Color.White;

        public RobotHighFly_001()
        {

            indexEnemy = EnemyType.ROBOT_CHAOS_FLY;
            aniLength = 23;
            collisionRect = new Rectangle(-20, 20, 40, 75);
            scaleMin = 900; scaleMax = 1000;
            energi = 10;
            centerPos = new Vector2(64, 5);
            timeFrameMin = 10; timeFrameMax = 25;
            speed = 0.0001f;
            radius = 3000;
            pushStrength = 1;
            touchDamage = 10;
            rotationHit = 0.2f;
            shoot_prop = 0.05f;
            shoot_offset = 1000;
            shoot_speed = 0.6f;
            shoot_Damage = 10;
            shoot_pushStrength = 0.1f ;
        }

        public override EnemyAbstract GetE(Microsoft.Xna.Framework.Vector2 pos)
        {
            // Scale and frame time are drawn again for each spawn. Random.Next excludes its upper
            // bound, so Next(900, 1000) / 1000f gives 0.9 to 0.999, and the frame time is 10 to
            // 24.
            return new E_ChaosFly(indexEnemy, pos, centerPos, collisionRect,
                GM.random.Next(scaleMin, scaleMax) / 1000f, energi,
                 aniLength, GM.random.Next(timeFrameMin, timeFrameMax), replayLoopFrame, speed,radius,rotationHit,pushStrength,touchDamage);
        }
    }
}
