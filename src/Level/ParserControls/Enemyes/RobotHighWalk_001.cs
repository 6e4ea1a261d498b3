/*
 * Sets up a high-walking robot enemy's stats in the constructor. GetE then uses those settings to
 * create a walking enemy at a given position, drawing its scale and frame time at random within
 * the set bounds.
 */
using Microsoft.Xna.Framework;
using Robot_Platformer.Helpers;
using Robot_Platformer.Level.Sprites.EnemyControls;

namespace Robot_Platformer.Level.ParserControls.Enemyes
{
	class RobotHighWalk_001:EnemyParserAbstract
	{
		public float shoot_prop;
		public int shoot_offset;
		public float shoot_speed;
		public float shoot_Damage;
		public float shoot_pushStrength;
		public Color shoot_color = Color.White;
		public bool walkOverEdge=false;
		public bool shield = false;

		public RobotHighWalk_001()
		{
			indexEnemy = EnemyType.ROBOT_HIGH_WALK;
			aniLength = 23;
			collisionRect = new Rectangle(-29,25,58,95);
			// Equal min and max fix the scale: Random.Next(950, 950) returns 950, and GetE divides
			// that by 1000 to get 0.95.
			scaleMin = 950; scaleMax = 950;
			energi = 55;
			centerPos = new Vector2(64, 10);
			// GetE draws the frame time with Random.Next, whose upper bound is exclusive, so the
			// value falls between 70 and 89.
			timeFrameMin = 70;  timeFrameMax = 90;
			pushStrength = 0.6f;
			touchDamage = 10;
			rotationHit = 0.2f;
			shoot_prop = 0.008f;
			shoot_offset = 100;
			shoot_speed = 0.2f;
			shoot_Damage = 35;
			shoot_pushStrength = 1;

            warkDir = new Vector2(0.025f, 0.25f);
            walk_chase = 0.00001f;
            walk_turnWal = 0.00001f;

		}


		public override EnemyAbstract GetE(Vector2 pos)
		{
			return new E_Walk(indexEnemy,
		 pos, centerPos, collisionRect, GM.random.Next(scaleMin, scaleMax) / 1000.0f, 
		 energi, aniLength,
		 GM.random.Next(timeFrameMin, timeFrameMax), replayLoopFrame,
		 warkDir, speed, rotationHit,
		 pushStrength, touchDamage,
		  shoot_prop,  shoot_speed,  shoot_offset,  shoot_Damage,  shoot_pushStrength, walk_chase,walk_turnWal,
		  walkOverEdge, shield);
		}
	}
}
