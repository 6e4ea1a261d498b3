/*
 * Holds the settings for the robot-hide-attack enemy type, including a second, larger rectangle
 * for its shield. GetE creates an E_HidingAttack lifted 5 units, with scale 1, a random frame
 * time, the radius and the shield rectangle.
 */
using Microsoft.Xna.Framework;
using Robot_Platformer.Level.Sprites.EnemyControls;
using Robot_Platformer.Helpers;
using Microsoft.Xna.Framework.Graphics;

namespace Robot_Platformer.Level.ParserControls.Enemyes
{
    class RobotHideAttack : EnemyParserAbstract
    {
        /// <summary>
        /// A 60×60 box centred on the origin; it is taller than the 60×30 body hitbox and is passed
        /// to the enemy separately.
        /// </summary>
        public Rectangle shield_col;

        public RobotHideAttack() :
            base()
        {
            // This is the only one of these three templates that sets replayLoopFrame; the others
            // pass along whatever value it already holds.
            replayLoopFrame = 6;
            indexEnemy = EnemyType.ROBOT_HIDE_ATTACK;
            aniLength = 14;
            collisionRect = new Rectangle(-30, -15, 60, 30);
            shield_col = new Rectangle(-30, -30, 60, 60);
            scaleMin = scaleMax = 1000;
            energi = 60;
            centerPos = new Vector2(64, 27);
            timeFrameMin = 40;
            timeFrameMax = 80;
            speed = 0.003f;
            radius = 300;
            pushStrength = 1f;
            touchDamage = 10;
            rotationHit = 0.4f;
        }

        public override EnemyAbstract GetE(Vector2 pos)
        {
            // Unlike MonsterAttack, this constructor also receives radius and the shield
            // rectangle.
            return new E_HidingAttack(indexEnemy, (pos + new Vector2(0, -5)),
                centerPos, collisionRect, GM.random.Next(scaleMin, scaleMax) / 1000.0f, energi, aniLength,
                GM.random.Next(timeFrameMin, timeFrameMax), replayLoopFrame, speed, radius, rotationHit, pushStrength, touchDamage,
                shield_col);
        }

    }
}
