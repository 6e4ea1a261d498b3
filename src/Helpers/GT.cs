/*
 * Holds game textures in public static fields and fills them through LoadStep, one numbered asset
 * or group per call, for steps 0 to 35. The steps depend on each other: step 2 creates the outer
 * AnimationTex array that steps 7 to 22 fill. UnLoad drops enemyTex, colorLevel and the
 * loadedTextureData flag but keeps the other arrays. loadAni and LoadTex find multi-frame assets
 * by rewriting the trailing digits of a base asset name with frame numbers starting at 1.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;
using Robot_Platformer.Level.Sprites.ParticleControls;

namespace Robot_Platformer.Helpers
{
    /// <summary>
    /// Static texture store filled one step at a time by LoadStep, so loading can be spread across
    /// frames; Load must run before the enemy steps.
    /// </summary>
    public static class GT
    {
        public static Texture2D logo;
        /// <summary>
        /// Jagged array indexed by (int)aTex, with one texture per animation frame in each inner
        /// array. It stays null until step 2 sizes it to aTex.total, which is 16 slots, and each
        /// slot stays null until its own step between 7 and 22 runs.
        /// </summary>
        public static Texture2D[][] AnimationTex = null; // aniTex
        public static Texture2D   colorLevel;
        /// <summary>
        /// Indexed by (int)EnemyType, with one texture per enemy kind. Load sizes it to
        /// EnemyType.count, which is 13, and steps 23 to 35 fill each slot once.
        /// </summary>
        public static Texture2D[] enemyTex;
        public static Texture2D   bulletTex;
        public static Texture2D[] coinTex;
        /// <summary>
        /// Indexed by (int)particleType, but step 6 makes only five slots, so EXPLOSION_BULLET and
        /// the values after it have no entry here.
        /// </summary>
        public static Texture2D[][] particleTex;
        public static Texture2D   label;
        public static Texture2D[] inAirTex;
        /// <summary>
        /// Runs the single step numbered nr, and any value outside 0 to 35 matches no case and does
        /// nothing. Steps 7 to 22 need step 2 to have run first.
        /// </summary>
        public static void LoadStep(ContentManager content, int nr)
        {
            switch (nr)
            {
                case 0:
                    logo = content.Load<Texture2D>("logo");
                    break;
                case 1:
                    GM.LoadTex("BRICKS/LEVEL_STUFF/AIR_UP/AirUp_0000", 11, ref inAirTex, content);
                    break;
                case 2:
                    // Creates only the outer array; the inner arrays stay null, so reading an
                    // animation before its later step gives a null slot.
                    AnimationTex = new Texture2D[(int)aTex.total][]; // aniTex
                    break;
                case 3:
                    label = content.Load<Texture2D>("BRICKS/LEVEL_STUFF/label1");
                    break;
                case 4:
                    bulletTex = content.Load<Texture2D>("BULLET/NormalBullet0001");
                    break;
                case 5:                    
                    GM.LoadTex("ITEMS/heart0000", 12, ref coinTex, content);
                    break;
                case 6:
                    string[] names = new string[] {
                    "PARTICLE/TPow/POW_0000", "PARTICLE/TBOOM/BOOM_0001",    "PARTICLE/TKABOOM/KABOOM_0001", "PARTICLE/TSMACH/SMACK_0000",
                    "PARTICLE/FIRE/fire_0001"
                    };
                    particleTex = new Texture2D[names.Length][];
                    // Stops one short of the last name, so POW through SMACK are loaded as single
                    // textures and the fire entry is loaded separately with ten frames.
                    for (int i = 0; i < names.Length - 1; i++)
                        GM.LoadTex(names[i], 1, ref particleTex[i], content);
                    // EXPLOSION_FIRE is 4, the same index as the last name, so the enum order must
                    // keep matching the names array.
                    GM.LoadTex(names[(int)particleType.EXPLOSION_FIRE], 10, ref particleTex[(int)particleType.EXPLOSION_FIRE], content);
                    break;
                case 7:
                    // A length of 1 makes loadAni swap only the final digit, so this loads
                    // ROBOTS_0001 rather than the ROBOTS_0000 written here.
                    loadAni( aTex.bricks,        1, "BRICKS/ROBOTS/FRONT/ROBOTS_0000", content );
                    break;
                case 8:
                    loadAni( aTex.lightning,        1, "BRICKS/LEVEL_STUFF/Lightning1", content );
                    break;
                case 9:
                    loadAni( aTex.endDoor,        1, "BRICKS/LEVEL_STUFF/DoorEnd1", content );
                    break;
                case 10:
                    AnimationTex[(int)aTex.run_legs] = new Texture2D[1];  // Don't want it to be animated
                    // Loaded by its exact asset name with no digit rewriting, unlike loadAni.
                    AnimationTex[(int)aTex.run_legs][0]= content.Load<Texture2D>("PLAYER/RUN/LEGS/p");
                    break;
                case 11:
                    AnimationTex[(int)aTex.run_torso] = new Texture2D[1]; // animTex
                    AnimationTex[(int)aTex.run_torso][0] = content.Load<Texture2D>("PLAYER/RUN/TORSO/p");
                    break;
                case 12:
                    AnimationTex[(int)aTex.stand_legs] = new Texture2D[1]; // aniTex
                    AnimationTex[(int)aTex.stand_legs][0] = content.Load<Texture2D>("PLAYER/STAND/LEGS/p");
                    break;
                case 13:
                    AnimationTex[(int)aTex.stand_torso] = new Texture2D[1]; // aniTex
                    AnimationTex[(int)aTex.stand_torso][0] = content.Load<Texture2D>("PLAYER/STAND/TORSO/p");
                    break;
                case 14:
                    AnimationTex[(int)aTex.jump_legs] = new Texture2D[1]; // aniTex
                    AnimationTex[(int)aTex.jump_legs][0] = content.Load<Texture2D>("PLAYER/JUMP/LEGS/p");
                    break;
                case 15:
                    AnimationTex[(int)aTex.jump_torso] = new Texture2D[1]; // aniTex
                    AnimationTex[(int)aTex.jump_torso][0] = content.Load<Texture2D>("PLAYER/JUMP/TORSO/p");
                    break;
                case 16:
                    AnimationTex[(int)aTex.fly_legs] = new Texture2D[1]; // aniTex // Fly_legs
                    AnimationTex[(int)aTex.fly_legs][0] = content.Load<Texture2D>("PLAYER/FLY/LEGS/p");
                    break;
                case 17:
                    AnimationTex[(int)aTex.fly_torso] = new Texture2D[1]; // aniTex
                    AnimationTex[(int)aTex.fly_torso][0] = content.Load<Texture2D>("PLAYER/FLY/TORSO/p");
                    break;
                case 18:
                    AnimationTex[(int)aTex.shoot_torso] = new Texture2D[1]; // aniTex
                    AnimationTex[(int)aTex.shoot_torso][0] = content.Load<Texture2D>("PLAYER/SHOOT_TORSO/p");
                    break;
                case 19:
                    AnimationTex[(int)aTex.crawl] = new Texture2D[1]; // aniTex
                    AnimationTex[(int)aTex.crawl][0] = content.Load<Texture2D>("PLAYER/CRAWL/p");
                    break;
                case 20:
                    AnimationTex[(int)aTex.aniPlayHead] = new Texture2D[1]; // aniTex
                    AnimationTex[(int)aTex.aniPlayHead][0] = content.Load<Texture2D>("PLAYER/HEAD/p");
                    break;
                case 21:
                    AnimationTex[(int)aTex.getUp] = new Texture2D[1]; // aniTex
                    AnimationTex[(int)aTex.getUp][0] = content.Load<Texture2D>("PLAYER/GetUp/p");
                    break;
                case 22:
                    AnimationTex[(int)aTex.getDown] = new Texture2D[1]; // aniTex
                    AnimationTex[(int)aTex.getDown][0] = content.Load<Texture2D>("PLAYER/GetDown/p");
                    break;
                case 23:
                    // Each enemy step writes into the array that Load allocates; after UnLoad sets
                    // enemyTex to null, these steps throw until Load runs again.
                    enemyTex[(int)EnemyType.ROBOT_HIDE_ATTACK] = content.Load<Texture2D>("ENEMY/ROBOT_HIDE_ATTACK_001/robots");
                    break;
                case 24:
                    enemyTex[(int)EnemyType.MONSTER_ATTACK] = content.Load<Texture2D>("ENEMY/ROBOT_FLY_EAT/robots");
                    break;
                case 25:
                    enemyTex[(int)EnemyType.ROBOT_SMALL_WALK] = content.Load<Texture2D>("ENEMY/ROBOT_SMALL_WALK_001/robots");
                    break;
                case 26:
                    enemyTex[(int)EnemyType.ROBOT_HIGH_WALK] = content.Load<Texture2D>("ENEMY/ROBOT_HIGH_WALK_001/robots");
                    break;
                case 27:
                    enemyTex[(int)EnemyType.ROBOT_HIGH_WALK_SHIELD]  = content.Load<Texture2D>("ENEMY/ROBOT_HIGH_ELECTRIC_WALK/robots");
                    break;
                case 28:
                    enemyTex[(int)EnemyType.ROBOT_HIGH_WALK_LEGS]  = content.Load<Texture2D>("ENEMY/ROBOT_WALK_HIGH_LEGS/robots");
                    break;
                case 29:
                    enemyTex[(int)EnemyType.ROBOT_CHAOS_FLY]= content.Load<Texture2D>("ENEMY/ROBOT_HIGH_FLY_001/robots");
                    break;
                case 30:
                    enemyTex[(int)EnemyType.ROBOT_CHAOS_FLY_SHOOT]= content.Load<Texture2D>("ENEMY/ROBOT_FLY_SHOOT/robots");
                    break;
                case 31:
                    enemyTex[(int)EnemyType.WALL_BREAK] = content.Load<Texture2D>("ENEMY/WALL_BREAKDOWN/robots");
                    break;
                case 32:
                    enemyTex[(int)EnemyType.WALL_ATTACK_DOWN] = content.Load<Texture2D>("ENEMY/WALL_ATTACK/robots");
                    break;
                case 33:
                    enemyTex[(int)EnemyType.ROBOT_SPRING] = content.Load<Texture2D>("ENEMY/ROBOT_SPRING/robots");
                    break;
                case 34:
                    enemyTex[(int)EnemyType.BOMB_FLY] = content.Load<Texture2D>("ENEMY/ROBOT_BOMB_FLY/robots");
                    break;
                case 35:
                    enemyTex[(int)EnemyType.AIR_ATTACK] = content.Load<Texture2D>("ENEMY/AIR_ATTACK/robots");
                    break;
            }
        }
        /// <summary>
        /// Builds aniLength frame names from texName by replacing its last digits with the frame
        /// numbers 1, 2 and so on, and stores the results at AnimationTex[ax]. For example, a name
        /// ending _0000 with aniLength 10 loads _0001 to _0009 and then _0010, because for i = 10
        /// the last two characters are replaced.
        /// </summary>
        public static void loadAni(aTex ax, int aniLength, string texName, ContentManager content)
           {
               AnimationTex[(int)ax]  = new Texture2D[aniLength];
               for (int i = 1; i < aniLength + 1; i++)
               {
                   string t = i.ToString();
                   // If texName is shorter than the frame number's digits, laenge is negative and
                   // Remove throws; an aniLength of 0 loads nothing and leaves an empty array.
                   int laenge = texName.Length - t.Length;
                   string names = texName.Remove(laenge, t.Length);
                   names += t;
                   AnimationTex[(int)ax][i-1] = content.Load<Texture2D>(names);
               }
            }
        /// <summary>
        /// Only allocates enemyTex and sets loadedTextureData; no texture is loaded here.
        /// </summary>
        public static void Load(ContentManager content)
        {
            enemyTex = new Texture2D[(int)EnemyType.count];
            loadedTextureData = true;
        }
        /// <summary>
        /// Clears only colorLevel, enemyTex and the flag, so AnimationTex, particleTex and the
        /// other fields keep their textures.
        /// </summary>
        public static void UnLoad()
        {
            colorLevel = null;
            enemyTex = null; 
            loadedTextureData = false;
        }

        public static bool loadedTextureData = false;

        /// <summary>
        /// Uses the same digit-rewriting scheme as loadAni, but replaces the caller's array through
        /// ref with a new array of aniLength slots.
        /// </summary>
        private static void LoadTex(string names, int aniLength, ref Texture2D[] tex, ContentManager content)
        {
            tex = new Texture2D[aniLength];
            for (int i = 1; i < aniLength + 1; i++)
            {
                string t = i.ToString();
                int laenge = names.Length - t.Length;
                string namest = names.Remove(laenge, t.Length);
                namest += t;
                tex[i - 1] = content.Load<Texture2D>(namest);
            }
        }
    }
}
