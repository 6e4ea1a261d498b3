/*
 * Describes a small walking enemy as fixed tuning values and turns them into a new
 * E_Walk_Over_Edge at the given position on each GetE call. Its shooting values are all zero
 * except a yellow colour. speed is not set here, so it keeps whatever value the base class holds.
 */
using Microsoft.Xna.Framework;
using Robot_Platformer.Helpers;
using Robot_Platformer.Level.Sprites.EnemyControls;

namespace Robot_Platformer.Level.ParserControls.Enemyes
{
    class RobotSmallWalk_001 : EnemyParserAbstract
    {
        public float shoot_prop = 0.0f;
        public int shoot_offset = 0;
        public float shoot_speed = 0.0f;
        public float shoot_Damage = 0.0f;
        public float shoot_pushStrength = 0.0f;
        public Color shoot_color = Color.White;
        public bool walkOverEdge = false;

        public RobotSmallWalk_001()
        {
            indexEnemy = EnemyType.ROBOT_SMALL_WALK;
            aniLength = 23;
            collisionRect = new Rectangle(-28, 30, 56, 66);
            scaleMin = 500;
            scaleMax = 925;
            energi = 20;
            centerPos = new Vector2(64, 11);
            timeFrameMin = 20;
            timeFrameMax = 60;
            
            pushStrength = 0.5f;
            touchDamage = 5;
            rotationHit = 0.3f;

            shoot_prop = 0.0f;
            shoot_offset = 0;
            shoot_speed = 0.0f;
            shoot_Damage = 0.0f;
            shoot_pushStrength = 0.0f;
            shoot_color = Color.Yellow;

            // warkDir, walk_chase and walk_turnWal go to E_Walk_Over_Edge along with the shooting
            // values and the colour.
            warkDir = new Vector2(0.08f, 0.15f);
            walk_chase = 0.01f;
            walk_turnWal = 0.001f;
        }
        /// <summary>
        /// Scale is a random 500 to 924 divided by 1000, so 0.5 to 0.924, and the frame time is 20
        /// to 59. shoot_speed is passed before shoot_offset here.
        /// </summary>
        public override EnemyAbstract GetE(Vector2 pos)
        {
            return new E_Walk_Over_Edge(indexEnemy, pos, centerPos, collisionRect, GM.random.Next(scaleMin, scaleMax) / 1000f, energi, aniLength
                , GM.random.Next(timeFrameMin, timeFrameMax), replayLoopFrame
                , warkDir, speed, rotationHit, pushStrength, touchDamage , shoot_prop , shoot_speed , shoot_offset , shoot_Damage , shoot_pushStrength , walk_chase, walk_turnWal, shoot_color);
        }
    }
}
