/*
 * Base for per-enemy-type parameter sets. Subclasses fill these public fields in their
 * constructors and implement GetE to build an enemy at a position from them.
 */
using Microsoft.Xna.Framework;
using Robot_Platformer.Level.Sprites.EnemyControls;
using Robot_Platformer.Helpers;

namespace Robot_Platformer.Level.ParserControls.Enemyes
{
    public abstract class EnemyParserAbstract
    {
        public Vector2 centerPos;
        public Rectangle collisionRect;
        public float energi;
        public EnemyType indexEnemy;

        public int aniLength;


        /// <summary>
        /// These defaults apply to any subclass that does not set them.
        /// </summary>
        public int scaleMin = 1, scaleMax = 1, replayLoopFrame = 0;
        public int timeFrameMin, timeFrameMax;
        public float speed;
        public float pushStrength;
        public float touchDamage;
        public float rotationHit;
        public Vector2 warkDir;
        public float walk_chase;
        public float walk_turnWal;
        public float radius;

        public abstract EnemyAbstract GetE(Vector2 pos);

    }
}
