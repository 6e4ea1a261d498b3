/*
 * Shared enums and a small struct: EnemyType and aTex give the indices GT uses for enemyTex and
 * AnimationTex, and addSound pairs a time with a soundType.
 */
namespace Robot_Platformer.Helpers
{
    public enum EnemyType
    {
        ROBOT_SMALL_WALK = 0,
        ROBOT_HIGH_WALK = 1,
        ROBOT_CHAOS_FLY = 2,
        ROBOT_CHAOS_FLY_SHOOT = 3,
        ROBOT_HIGH_WALK_SHIELD = 4,
        ROBOT_HIGH_WALK_LEGS = 5,
        ROBOT_SPRING = 6,
        MONSTER_ATTACK = 7,        
        BOMB_FLY =8,
        ROBOT_HIDE_ATTACK = 9,
        AIR_ATTACK = 10,
        WALL_ATTACK_DOWN= 11,
        WALL_BREAK = 12,
        /// <summary>
        /// Not an enemy: its value 13 sizes GT.enemyTex, so new kinds belong before it.
        /// </summary>
        count = 13,
    };

    public enum aTex
    {
        run_legs = 0,
        run_torso = 1,
        stand_legs = 2,
        stand_torso = 3,
        jump_legs = 4,
        jump_torso = 5,
        fly_legs = 6,
        fly_torso = 7,
        shoot_torso = 8,
        crawl = 9,
        getUp = 10,
        getDown = 11,
        endDoor = 12,
        lightning = 13,
        bricks = 14,
        aniPlayHead = 15,
        /// <summary>
        /// Marks the count, 16, that sizes GT.AnimationTex.
        /// </summary>
        total = 16
    }
    public struct addSound
    {
        public float time;
        public soundType type;
    }

    public enum soundType
    {
        SMALL_EXPLOSION,
        BIG_EXPLOSION,
        WIN, HIT
    };
}
