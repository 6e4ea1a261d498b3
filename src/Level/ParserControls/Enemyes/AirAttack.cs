/*
 * Holds the settings for the air-attack enemy type and builds enemy instances from them. The
 * constructor sets its animation length, hitbox, energy, frame-time range, push, touch damage and
 * hit rotation, plus its shoot_ values. GetE creates an E_AirAttack at the given position with
 * scale 1 and a frame time drawn from the range.
 */
using Microsoft.Xna.Framework;
using Robot_Platformer.Level.Sprites.EnemyControls;
using Robot_Platformer.Helpers;
using Microsoft.Xna.Framework.Graphics;

namespace Robot_Platformer.Level.ParserControls.Enemyes
{
    class AirAttack : EnemyParserAbstract
    {
        public float shoot_prop;
        public int shoot_offset;
        public float shoot_speed;
        public float shoot_Damage;
        public float shoot_pushStrength;
        public Color shoot_color = Color.White;
        public AirAttack() :
            base()
        {
            indexEnemy = EnemyType.AIR_ATTACK;
            aniLength = 13;
            // The hitbox sits relative to the enemy's origin: it spans x from -30 to 30 and y from
            // -60 to 30.
            collisionRect = new Rectangle(-30, -60, 60, 90);
            energi = 20;
            centerPos = new Vector2(64, 84);
            timeFrameMin = 20;
            timeFrameMax = 30;
            pushStrength = 1f;
            touchDamage = 1000;
            rotationHit = 0.2f;

            shoot_prop = 1e-20f;
            shoot_offset = 1000;
            shoot_speed = 0.4f;
            shoot_Damage = 10;
            shoot_pushStrength = 1;
        }

        public override EnemyAbstract GetE(Vector2 pos)
        {
            // Unlike the monster and hiding templates, the position is not shifted and scale is
            // fixed at 1.
            return new E_AirAttack(indexEnemy, pos, centerPos, collisionRect, 1f,
                energi, aniLength, GM.random.Next(timeFrameMin, timeFrameMax), replayLoopFrame, speed, rotationHit, pushStrength, touchDamage);
        }

    }
}
