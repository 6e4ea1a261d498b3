/*
 * Turns a level image into a ready LevelComponents: each pixel of colisionColors is one tile, and
 * its colour decides what goes there. parse first builds four enemy factories from the type
 * numbers it is given. It then lays an empty tile grid that is larger than the image by a
 * screen-sized margin on every side, and sorts each pixel into walls, hazards, updrafts, pickups,
 * enemies, doors, the player spawn or moving-platform ends. After that it fills the margin with
 * solid LIGHTNING, gives each black wall tile a shape from its open neighbours through
 * ParseBrickTypes and CheckType, and cuts each moving platform into edge strips. The order of
 * these passes matters, because wall shapes read the border tiles.
 */
using System;
using Robot_Platformer.Helpers;
using Microsoft.Xna.Framework;
using Robot_Platformer.Level.Sprites.BrickControls;
using Robot_Platformer.Level.Sprites.Players;
using Robot_Platformer.Level.Sprites.EnemyControls;
using Robot_Platformer.Level.ParserControls.Enemyes;
using Robot_Platformer.Level.Sprites.HeartControls;
using Microsoft.Xna.Framework.Graphics;

namespace Robot_Platformer.Level.ParserControls
{
    /// <summary>
    /// Keeps the four enemy factories and their spawn offsets in fields so the per-pixel loop in
    /// parse can reach them. At the start of each parse call the offsets are reset and the
    /// factories go through MakeEnemyParserFly, so one instance can parse several levels in turn.
    /// </summary>
    class LevelColorParser
    {
        /// <summary>
        /// Factories for the four enemy colours. one serves pure blue pixels, two serves blue with
        /// a mid green, three serves blue with a mid red, and four serves blue with both mid red
        /// and mid green. Each keeps the last value MakeEnemyParserFly gave it, and that value
        /// stays between parse calls.
        /// </summary>
        EnemyParserAbstract one;
        EnemyParserAbstract two;
        EnemyParserAbstract three;
        EnemyParserAbstract four;

        /// <summary>
        /// Per-factory spawn offsets that are added to the tile centre. Only Y is ever changed, to
        /// lift some enemy types above the tile they were drawn on.
        /// </summary>
        Vector2 addOne = Vector2.Zero;
        Vector2 addTwo = Vector2.Zero;
        Vector2 addThree = Vector2.Zero;
        Vector2 addFour = Vector2.Zero;

        /// <summary>
        /// Does nothing. All set-up happens per level inside parse.
        /// </summary>
        public LevelColorParser()
        {
            
        }

        /// <summary>
        /// Sets up animation and look for a tile once its final Type is known. LIGHTNING is left as
        /// it is. FIRE only resets its back animation. AIR_UP also gets a start colour and an
        /// 11-frame animation. Every other type gets a random rotation of 0, 90, 180 or 270
        /// degrees.
        /// </summary>
        private void GetBrik(ref Brick brick,ref BrickControl brickControl)
        {
           // Callers assign the final Type before calling, because the switch reads it. A tile
           // still marked NOT_PARSED would fall into the default branch.
           switch (brick.Type)
	       {
               case (int)brickType.AIR_UP:
                   brick.StartColor = new Color(126, 1, 1, 200);
                   brick.AnimationIndex = 0;
                   brick.AniLength = 11;
                   brick.AnimationIndexBack = 0;
                   break;
                 case (int)brickType.FIRE:
                   brick.AnimationIndexBack = 0;
                   break;
                case (int)brickType.LIGHTNING:
                   break;
               default:
                   brick.AnimationIndex = 0;
                      brick.AnimationIndexBack = 0;
                     // GM.random.Next(4) returns 0 to 3, so the rotation is 0, π/2, π or 3π/2
                     // radians. Wall tiles of every shape, FULL included, land here.
                     brick.Rotation = (float)(Math.PI / 2 * GM.random.Next(4));
                   break;
	       }
        }

        /// <summary>
        /// Maps one EnemyType number to a new factory object and writes that type's vertical spawn
        /// offset. Both come back through the ref parameters, so parse can keep them in its fields.
        /// A number that matches no case leaves enemyParser and add as they were, and parse has
        /// already set add to zero.
        /// </summary>
        private void MakeEnemyParserFly(ref EnemyParserAbstract enemyParser,ref Vector2 add, int typeOfE_Fly)
        {
            switch (typeOfE_Fly)
            {
                case (int)EnemyType.ROBOT_HIDE_ATTACK:
                    enemyParser = new RobotHideAttack();
                    break;
                 case (int)EnemyType.MONSTER_ATTACK:
                    enemyParser = new MonsterAttack();
                    break;
                case (int)EnemyType.ROBOT_SMALL_WALK:
                    enemyParser = new RobotSmallWalk_001();
                    // Moves the spawn point 40 units above the tile centre. parse adds this to
                    // every enemy made by this factory.
                    add.Y = -40;
                    break;
                case (int)EnemyType.ROBOT_HIGH_WALK:
                    enemyParser = new RobotHighWalk_001();
                    add.Y = -85;
                    break;
                
                case (int)EnemyType.ROBOT_HIGH_WALK_SHIELD:
                    // Shield variant: the same walking robot with shield on, its own indexEnemy,
                    // and a collision box 80 wide and 95 tall. The box spans -40..40 across and
                    // 25..120 down from the enemy's origin.
                    RobotHighWalk_001 rt = new RobotHighWalk_001();
                    rt.shield = true;
                    rt.indexEnemy = EnemyType.ROBOT_HIGH_WALK_SHIELD;
                    rt.collisionRect = new Rectangle(-40, 25, 80, 95);
                    enemyParser = rt;
                    add.Y = -85;
                    break;
                case (int)EnemyType.ROBOT_HIGH_WALK_LEGS:
                    // Legs variant of the same walking robot, tuned field by field: energy 10,
                    // walk and chase speeds, shot chance, shot speed, damage and push. It is also
                    // allowed to walk over edges. Its collision box spans -19..19 across and
                    // 15..110 down.
                    RobotHighWalk_001 rt1 = new RobotHighWalk_001();
                    rt1.indexEnemy = EnemyType.ROBOT_HIGH_WALK_LEGS;
                    rt1.collisionRect = new Rectangle(-19, 15, 38, 95);
                    rt1.energi = 10;
                    rt1.warkDir = new Vector2(0.1f,0.25f);
                    rt1.shoot_prop = 0.05f;
                    rt1.shoot_speed = 0.6f;
                    rt1.shoot_Damage = 10;
                    rt1.walk_chase = 0.1f;
                    rt1.walkOverEdge = true;
                    rt1.shoot_pushStrength = 0.2f;
                    enemyParser = rt1;
                    add.Y = -85;
                    break;
                case (int)EnemyType.ROBOT_CHAOS_FLY:
                    enemyParser = new RobotHighFly_001();
                    // Both flying robot types spawn 60 units above the tile centre.
                    add.Y = -60;
                    break;
                 case (int)EnemyType.ROBOT_CHAOS_FLY_SHOOT:
                       enemyParser  = new RobotHighShootFly();
                    add.Y = -60;
                    break;
                // The walls, the spring, the bomb and the air attack keep a zero offset, so they
                // spawn on the tile centre itself.
                case (int)EnemyType.WALL_BREAK:
                    enemyParser  = new Wall_breakdown();
                    break;
                case (int)EnemyType.WALL_ATTACK_DOWN:
                    enemyParser  = new Wall_attack();
                    break;

                case (int)EnemyType.ROBOT_SPRING:
                    enemyParser  = new RobotSpring();
                    break;
                case (int)EnemyType.BOMB_FLY:
                    enemyParser  = new BombFly();
                    break;
                case (int)EnemyType.AIR_ATTACK:
                    enemyParser = new AirAttack();
                    break;
            }
        }

        /// <summary>
        /// Builds and returns a new LevelComponents from a picWidth by picHeight image. Pixels sit
        /// row after row in colisionColors, so column i of row j is at index i + j * picWidth. The
        /// four type numbers choose which enemy each of the four enemy colours spawns. Image pixel
        /// (x, y) becomes grid tile (x + rigth, y + down), and its world centre is that tile index
        /// times GV.LevelSize.
        /// </summary>
        public LevelComponents parse(InputManager inputManeger,Color [] colisionColors,int picWidth,int picHeight,float timeLimit,int typeOfE_Fly,int typeOf_hidingAttack,int typeOfE_Walk,int typeOfE_Walk_Shooter)
        {
            // Offsets are cleared first because MakeEnemyParserFly only writes them for types that
            // need a lift. Without this, a lift from an earlier level would carry over to a type
            // that has none.
            addOne = Vector2.Zero;
            addTwo = Vector2.Zero;
            addThree = Vector2.Zero;
            addFour = Vector2.Zero;

            // These calls pair typeOfE_Fly with one, typeOfE_Walk with two, typeOf_hidingAttack
            // with three and typeOfE_Walk_Shooter with four. This is not the order of the
            // parameters in the signature.
            MakeEnemyParserFly(ref one, ref addOne, typeOfE_Fly);
            MakeEnemyParserFly(ref two, ref addTwo, typeOfE_Walk);
            MakeEnemyParserFly(ref three, ref addThree, typeOf_hidingAttack);
            MakeEnemyParserFly(ref four, ref addFour, typeOfE_Walk_Shooter);
            LevelComponents levelComponents = new LevelComponents();
            #region StartEndingControl config

            // Only a positive limit is written. Zero or less keeps whatever limit
            // StartEndingControl starts with.
            if (timeLimit > 0)
            levelComponents.StartEndingControl.TimeLimit = timeLimit;
            #endregion

            #region BrickControl config

            // margin is half the screen measured in tiles, plus one tile, on each axis. For
            // example, with a 1280 by 720 screen and 40-unit tiles, margin is (17, 10).
            Vector2 margin = GV.ScreenSize / 2 / GV.LevelSize + Vector2.One;
            
            // rigth and down add half a screen in tiles again on top of margin. In the example,
            // rigth is (int)(16 + 17) = 33 and down is (int)(9 + 10) = 19. These are the border
            // columns on each side and the border rows above and below the image.
            int rigth = (int)(((GV.ScreenSize.X / 2) / GV.LevelSize) + margin.X);
            int down = (int)(((GV.ScreenSize.Y / 2) / GV.LevelSize) + margin.Y);

            // The grid is picWidth + 2 * rigth wide and picHeight + 2 * down tall, and Bricks is
            // indexed [column][row]. In the example, a 100 by 50 image gives a 166 by 88 grid.
            levelComponents.BrickControl = new BrickControl(picWidth + 2 * rigth, picHeight + 2 * down);

            // fill
            for (int i = 0; i < levelComponents.BrickControl.Bricks.Length; i++)
            {
                for (int j = 0; j < levelComponents.BrickControl.Bricks[i].Length; j++)
                {
                    levelComponents.BrickControl.Bricks[i][j] = new Brick();
                    // NONE is the default for every tile. Later passes overwrite it for walls,
                    // fences, updrafts and the border.
                    levelComponents.BrickControl.Bricks[i][j].Type = (int)brickType.NONE;
                    // Rect is the tile's world-space square centred on Pos. Tile (3, 2) with
                    // 40-unit tiles has Pos (120, 80) and a Rect from (100, 60) that is 40 by 40.
                    // The wall and updraft collision strips made later are cut from this Rect, so
                    // they are in world space too.
                    levelComponents.BrickControl.Bricks[i][j].Rect = new Rectangle(i * GV.LevelSize - GV.LevelSize / 2, j * GV.LevelSize - GV.LevelSize / 2, GV.LevelSize, GV.LevelSize);
                    levelComponents.BrickControl.Bricks[i][j].Pos = new Vector2(i * GV.LevelSize, j * GV.LevelSize);
                }
            }
            // fill
            for (int i = 0; i < picWidth; i++)
            {
                // The inner loop walks the rows of one column, so the scan goes column by column.
                // Where several pixels share a single-use colour (hero, end door, a
                // moving-platform end), the last one in this order wins. A visible pixel that
                // matches none of the tests places nothing.
                for (int j = 0; j < picHeight; j++)
                {
                    // Pixels with alpha of 10 or less become solid LIGHTNING. All other pixels are
                    // sorted by colour in the order below. The first match wins, so the wide
                    // moving-platform ranges further down only get colours that no earlier test
                    // took.
                    if (colisionColors[i + j * picWidth].A > 10)
                    {
                        // Near-white pixels place nothing, so the tile stays NONE.
                        if (colisionColors[i + j * picWidth].R > 245 && colisionColors[i + j * picWidth].G > 245 && colisionColors[i + j * picWidth].B > 245)
                        {
                            // passar htough
                        }
                        else if (colisionColors[i + j * picWidth].R <10 && colisionColors[i + j * picWidth].G <10 && colisionColors[i + j * picWidth].B < 10)
                        {
                              // Near-black becomes NOT_PARSED, a wall whose shape is chosen later
                              // by ParseBrickTypes.
                              levelComponents.BrickControl.Bricks[i + rigth][j + down].Type = (int)brickType.NOT_PARSED;
                        }
                        else if (colisionColors[i + j * picWidth].R < 10 && colisionColors[i + j * picWidth].G > 245 && colisionColors[i + j * picWidth].B < 10)
                        {
                            // hero
                            levelComponents.Player = new PlayerControl[GV.NrOfPlayers];
                            // A hero pixel rebuilds the whole Player array, so with more than one
                            // such pixel only the last counts. Player 0 reads mainPlayer and
                            // player 1 reads secondPlayer, and both start on this tile's centre.
                            for (int g = 0; g < GV.NrOfPlayers; g++)
                            {
                                if (g == 0)
                                   levelComponents.Player[g] = new PlayerControl(inputManeger.mainPlayer, 0, new Vector2((i + rigth) * GV.LevelSize, (j + down) * GV.LevelSize));
                                else if (g == 1)
                                    levelComponents.Player[g] = new PlayerControl(inputManeger.secondPlayer, 1, new Vector2((i + rigth) * GV.LevelSize, (j + down) * GV.LevelSize));
                            }
                            // The start door shares the hero's spawn position.
                            levelComponents.StartEndingControl.SetStartDoor(new Vector2((i + rigth) * GV.LevelSize, (j + down) * GV.LevelSize));
                        }
                        else if (colisionColors[i + j * picWidth].R > 245 && colisionColors[i + j * picWidth].G < 10 && colisionColors[i + j * picWidth].B < 10)
                        {
                            // end
                            levelComponents.StartEndingControl.SetEndDoor(new Vector2((i + rigth) * GV.LevelSize, (j + down) * GV.LevelSize), new Rectangle(-10, -10, 20, 20));
                        }
                        else if (colisionColors[i + j * picWidth].R > 118 && colisionColors[i + j * picWidth].R < 138 && colisionColors[i + j * picWidth].G > 118 && colisionColors[i + j * picWidth].G < 138 && colisionColors[i + j * picWidth].B > 118 && colisionColors[i + j * picWidth].B < 138)
                        {
                             // Grey with each channel from 119 to 137 marks an updraft.
                             // ParseBrickTypes later gives it a trimmed hitbox and records it in
                             // AirUpPlaces.
                             levelComponents.BrickControl.Bricks[i + rigth][j + down].Type = (int)brickType.AIR_UP;
                        }
                        else if (colisionColors[i + j * picWidth].R > 245 && colisionColors[i + j * picWidth].G < 10 && colisionColors[i + j * picWidth].B > 245)
                        {
                            // coin
                            Heart heart = new Heart(new Vector2((i + rigth) * GV.LevelSize, (j + down) * GV.LevelSize), new Vector2(0f,0.1f));
                            // Magenta places a Heart on the tile centre, with a second vector of
                            // (0, 0.1), and adds it to the Coins list.
                            levelComponents.ItemAndGadjet.Coins.Add(heart);
                        }
                        else if (colisionColors[i + j * picWidth].R < 10 && colisionColors[i + j * picWidth].G < 10 && colisionColors[i + j * picWidth].B > 245)
                        {
                            // E_FLY
                             EnemyAbstract en = one.GetE(new Vector2((i + rigth) * GV.LevelSize, (j + down) * GV.LevelSize) + addOne);
                            // Pure blue spawns from factory one at the tile centre plus addOne.
                            // All four enemy colours add to the same EWalk list, whatever kind of
                            // enemy the factory makes.
                            levelComponents.EnemyControl.EWalk.Add(en);
                           
                        }
                         else if (colisionColors[i + j * picWidth].R <10 && colisionColors[i + j * picWidth].G <138 && colisionColors[i + j * picWidth].G > 118 &&  colisionColors[i + j * picWidth].B > 245)
                        {
                            // E_WALK
                            EnemyAbstract en = two.GetE(new Vector2((i + rigth) * GV.LevelSize, (j + down) * GV.LevelSize) + addTwo);
                            // Blue with green from 119 to 137 and red below 10 spawns from factory
                            // two. Pure blue was taken by the test above, so it never reaches
                            // here.
                            levelComponents.EnemyControl.EWalk.Add(en);
                            
                        }
                         else if (colisionColors[i + j * picWidth].R <138 && colisionColors[i + j * picWidth].R >118 && colisionColors[i + j * picWidth].G <10 &&  colisionColors[i + j * picWidth].B > 245)
                        {
                            // E_HIDE
                            EnemyAbstract en = three.GetE(new Vector2((i + rigth) * GV.LevelSize, (j + down) * GV.LevelSize) + addThree);
                            // Blue with red from 119 to 137 and green below 10 spawns from factory
                            // three.
                            levelComponents.EnemyControl.EWalk.Add(en);
                           
                        }
                        else if (colisionColors[i + j * picWidth].R <138 && colisionColors[i + j * picWidth].R >118 && colisionColors[i + j * picWidth].G <138 && colisionColors[i + j * picWidth].G >118 &&  colisionColors[i + j * picWidth].B > 245)
                        {
                            // E_SHOOT
                            EnemyAbstract en = four.GetE(new Vector2((i + rigth) * GV.LevelSize, (j + down) * GV.LevelSize) + addFour);
                            // Blue with both red and green from 119 to 137 spawns from factory
                            // four.
                            levelComponents.EnemyControl.EWalk.Add(en);
                           
                        }
                        else if (colisionColors[i + j * picWidth].R > 245 && colisionColors[i + j * picWidth].G > 245 &&  colisionColors[i + j * picWidth].B < 10)
                        {
                            // FENCE
                            levelComponents.BrickControl.Bricks[i + rigth][j + down].Type = (int)brickType.FIRE;
                        }
                        else if (colisionColors[i + j * picWidth].R <10 && colisionColors[i + j * picWidth].G < 150 &&  colisionColors[i + j * picWidth].B <10)
                        {
                            // moving 1
                            if (levelComponents.BrickControl.MovingBricks[0] == null)
                                levelComponents.BrickControl.MovingBricks[0]= new MovingBrick();

                            // Red and blue below 10 with green from 10 to 149 sets the start of
                            // moving-platform slot 0; lower green was already caught as black. Pos
                            // starts equal to OnePos. Whichever of the slot's two colours is seen
                            // first creates the slot.
                            levelComponents.BrickControl.MovingBricks[0].Pos = levelComponents.BrickControl.MovingBricks[0].OnePos = new Vector2((i + rigth) * GV.LevelSize, (j + down) * GV.LevelSize);
                            // This Rect is one tile centred on the platform's own origin, not a
                            // world position as with grid tiles. Both end colours write the same
                            // square.
                            levelComponents.BrickControl.MovingBricks[0].Rect = new Rectangle(-GV.LevelSize/2, -GV.LevelSize / 2 , GV.LevelSize, GV.LevelSize);
                        }
                        else if (colisionColors[i + j * picWidth].R < 150 && colisionColors[i + j * picWidth].G > 245 &&  colisionColors[i + j * picWidth].B < 150)
                        {
                            // moving 1
                            if (levelComponents.BrickControl.MovingBricks[0] == null)
                                levelComponents.BrickControl.MovingBricks[0] = new MovingBrick();

                            // Green above 245 with red and blue below 150 sets slot 0's second
                            // end, TwoPos; pure green was already taken by the hero. If only this
                            // colour appears, the slot exists but Pos and OnePos are not set here.
                            levelComponents.BrickControl.MovingBricks[0].TwoPos = new Vector2((i + rigth) * GV.LevelSize, (j + down) * GV.LevelSize);
                            levelComponents.BrickControl.MovingBricks[0].Rect = new Rectangle(-GV.LevelSize / 2, -GV.LevelSize / 2, GV.LevelSize, GV.LevelSize);
                        }
                        else  if (colisionColors[i + j * picWidth].R <150 && colisionColors[i + j * picWidth].G < 10 &&  colisionColors[i + j * picWidth].B < 10)
                        {
                            // moving 2
                            if (levelComponents.BrickControl.MovingBricks[1] == null)
                                levelComponents.BrickControl.MovingBricks[1] = new MovingBrick();

                            // Red from 10 to 149 with green and blue below 10 starts slot 1.
                            levelComponents.BrickControl.MovingBricks[1].Pos = levelComponents.BrickControl.MovingBricks[1].OnePos = new Vector2((i + rigth) * GV.LevelSize, (j + down) * GV.LevelSize);
                            levelComponents.BrickControl.MovingBricks[1].Rect = new Rectangle(-GV.LevelSize / 2, -GV.LevelSize / 2 , GV.LevelSize, GV.LevelSize);
                        }
                        else  if (colisionColors[i + j * picWidth].R > 245  && colisionColors[i + j * picWidth].G < 150 &&  colisionColors[i + j * picWidth].B < 150)
                        {
                            // moving 2
                            if (levelComponents.BrickControl.MovingBricks[1] == null)
                                levelComponents.BrickControl.MovingBricks[1] = new MovingBrick();

                            // Red above 245 with green and blue below 150 ends slot 1. Pure red
                            // was taken by the end door.
                            levelComponents.BrickControl.MovingBricks[1].TwoPos = new Vector2((i + rigth) * GV.LevelSize, (j + down) * GV.LevelSize);
                            levelComponents.BrickControl.MovingBricks[1].Rect = new Rectangle(-GV.LevelSize / 2, -GV.LevelSize / 2 , GV.LevelSize, GV.LevelSize);
                        }
                        else  if (colisionColors[i + j * picWidth].R <150 && colisionColors[i + j * picWidth].G < 150 &&  colisionColors[i + j * picWidth].B < 10)
                        {
                            // moving 3
                            if (levelComponents.BrickControl.MovingBricks[3] == null)
                                levelComponents.BrickControl.MovingBricks[3] = new MovingBrick();

                            // Red and green below 150 with blue below 10, among colours no earlier
                            // test took, starts slot 3. This pair of colours fills index 3, and
                            // the next pair fills index 2.
                            levelComponents.BrickControl.MovingBricks[3].Pos = levelComponents.BrickControl.MovingBricks[3].OnePos = new Vector2((i + rigth) * GV.LevelSize, (j + down) * GV.LevelSize);
                            levelComponents.BrickControl.MovingBricks[3].Rect = new Rectangle(-GV.LevelSize / 2, -GV.LevelSize / 2 , GV.LevelSize, GV.LevelSize);
                        }
                        else  if (colisionColors[i + j * picWidth].R > 245 && colisionColors[i + j * picWidth].G > 245 &&  colisionColors[i + j * picWidth].B < 150)
                        {
                            // moving 3
                            if (levelComponents.BrickControl.MovingBricks[3] == null)
                                levelComponents.BrickControl.MovingBricks[3] = new MovingBrick();

                            // Red and green above 245 with blue below 150 ends slot 3. Blue below
                            // 10 was already taken as a fence, so only blue from 10 to 149 reaches
                            // here.
                            levelComponents.BrickControl.MovingBricks[3].TwoPos = new Vector2((i + rigth) * GV.LevelSize, (j + down) * GV.LevelSize);
                            levelComponents.BrickControl.MovingBricks[3].Rect = new Rectangle(-GV.LevelSize / 2, -GV.LevelSize / 2 , GV.LevelSize, GV.LevelSize);
                        }
                        else  if (colisionColors[i + j * picWidth].R <150 && colisionColors[i + j * picWidth].G <10 &&  colisionColors[i + j * picWidth].B <150)
                        {
                            // moving 4
                            if (levelComponents.BrickControl.MovingBricks[2] == null)
                                levelComponents.BrickControl.MovingBricks[2] = new MovingBrick();

                            // Red below 150, green below 10 and blue below 150, among colours not
                            // taken earlier, starts slot 2.
                            levelComponents.BrickControl.MovingBricks[2].Pos = levelComponents.BrickControl.MovingBricks[2].OnePos = new Vector2((i + rigth) * GV.LevelSize, (j + down) * GV.LevelSize);
                            levelComponents.BrickControl.MovingBricks[2].Rect = new Rectangle(-GV.LevelSize / 2, -GV.LevelSize / 2 , GV.LevelSize, GV.LevelSize);
                        }
                        else  if (colisionColors[i + j * picWidth].R > 245 && colisionColors[i + j * picWidth].G < 150 &&  colisionColors[i + j * picWidth].B > 245)
                        {
                            // moving 4
                            if (levelComponents.BrickControl.MovingBricks[2] == null)
                                levelComponents.BrickControl.MovingBricks[2] = new MovingBrick();

                            // Red and blue above 245 with green below 150 ends slot 2. Green below
                            // 10 was taken by the coin test, so only green from 10 to 149 reaches
                            // here.
                            levelComponents.BrickControl.MovingBricks[2].TwoPos = new Vector2((i + rigth) * GV.LevelSize, (j + down) * GV.LevelSize);
                            levelComponents.BrickControl.MovingBricks[2].Rect = new Rectangle(-GV.LevelSize / 2, -GV.LevelSize / 2 , GV.LevelSize, GV.LevelSize);
                        }
                    }
                    else
                    {
                        // Transparent pixels become solid LIGHTNING, the same as the border.
                        levelComponents.BrickControl.Bricks[i + rigth][j + down].Type = (int)brickType.LIGHTNING;
                    }
                }
            }

            // we make sure that the bricks on the walls are contet
            // left
            for (int i = 0; i < rigth; i++)
            {
                // Left margin columns become solid LIGHTNING over their full height. The right
                // margin does the same.
                for (int j = 0; j < levelComponents.BrickControl.Bricks[i].Length; j++)
                {
                    // Margin tiles get AnimationIndex 0 here, because GetBrik sets nothing on
                    // LIGHTNING tiles.
                    levelComponents.BrickControl.Bricks[i][j].Type = (int)brickType.LIGHTNING;
                    levelComponents.BrickControl.Bricks[i][j].AnimationIndex = 0;
                }
            }

            // right
            for (int i = picWidth + rigth; i < levelComponents.BrickControl.Bricks.Length; i++)
            {
                // The right margin starts just past the last image column, at picWidth + rigth,
                // and runs to the end of the grid.
                for (int j = 0; j < levelComponents.BrickControl.Bricks[i].Length; j++)
                {
                    levelComponents.BrickControl.Bricks[i][j].Type = (int)brickType.LIGHTNING;
                    levelComponents.BrickControl.Bricks[i][j].AnimationIndex = 0;
                }
            }
            // up
            for (int i = rigth; i < levelComponents.BrickControl.Bricks.Length - rigth; i++)
            {
                // The top and bottom passes cover only the columns between the side margins, which
                // are already solid. Rows 0 to down - 1 form the top band.
                for (int j = 0; j < down; j++)
                {
                    levelComponents.BrickControl.Bricks[i][j].Type = (int)brickType.LIGHTNING;
                    levelComponents.BrickControl.Bricks[i][j].AnimationIndex = 0;
                }
            }
            // down
            for (int i = rigth; i < levelComponents.BrickControl.Bricks.Length - rigth; i++)
            {
                // The bottom band starts just below the last image row, at down + picHeight.
                for (int j = down + picHeight; j < levelComponents.BrickControl.Bricks[i].Length; j++)
                {
                    levelComponents.BrickControl.Bricks[i][j].Type = (int)brickType.LIGHTNING;
                    levelComponents.BrickControl.Bricks[i][j].AnimationIndex = 0;
                }
            }
            // This must run after the border pass, because a wall's shape depends on whether its
            // neighbours are LIGHTNING.
            ParseBrickTypes(levelComponents.BrickControl);

            // Each moving-platform slot, filled or not, goes through parseMoveBrick, which skips
            // the empty ones.
            for (int i = 0; i < levelComponents.BrickControl.MovingBricks.Length; i++)
            {
                parseMoveBrick(ref levelComponents.BrickControl.MovingBricks[i]);
            }

            #endregion

            // Player is only assigned in this method when a hero pixel was found. Otherwise it
            // keeps whatever LevelComponents sets itself.
            return levelComponents;
        }

        /// <summary>
        /// Cuts a moving platform's Rect into four edge strips, each GV.LevelOffsetCol thick, so no
        /// two strips overlap. Rect1 runs along the top at full width, Rect2 down the left side
        /// below it, Rect3 down the right side below it, and Rect4 along the bottom between the
        /// sides. With a 40-unit square at (-20, -20) and strips of 5, they are (-20,-20,40,5),
        /// (-20,-15,5,35), (15,-15,5,35) and (-15,15,30,5). All four are relative to the platform's
        /// origin, like Rect.
        /// </summary>
        private void parseMoveBrick(ref MovingBrick movingBricks)
        {
            // Slots that no colour touched stay null and are skipped.
            if (movingBricks != null)
            {
                movingBricks.Rect1 = new Rectangle(movingBricks.Rect.X, movingBricks.Rect.Y, movingBricks.Rect.Width, GV.LevelOffsetCol);
                movingBricks.Rect2 = new Rectangle(movingBricks.Rect.X, movingBricks.Rect.Y + GV.LevelOffsetCol, GV.LevelOffsetCol, movingBricks.Rect.Height - GV.LevelOffsetCol);
                movingBricks.Rect3 = new Rectangle(movingBricks.Rect.X + movingBricks.Rect.Width - GV.LevelOffsetCol, movingBricks.Rect.Y + GV.LevelOffsetCol, GV.LevelOffsetCol, movingBricks.Rect.Height - GV.LevelOffsetCol);
                movingBricks.Rect4 = new Rectangle(movingBricks.Rect.X + GV.LevelOffsetCol, movingBricks.Rect.Y + movingBricks.Rect.Height - GV.LevelOffsetCol, movingBricks.Rect.Width - 2 * GV.LevelOffsetCol, GV.LevelOffsetCol);
            }
        }

        /// <summary>
        /// True for every non-wall type: NONE, LIGHTNING, FIRE and AIR_UP. A neighbour of
        /// NOT_PARSED, or one already given a wall shape (LEFT to FULL), counts as not open. Because
        /// of this, changing tiles in place during the scan does not change the result for later
        /// neighbours.
        /// </summary>
        private bool CheckType(int type)
        {
            if (type == (int)brickType.NONE || type == (int)brickType.LIGHTNING || type == (int)brickType.FIRE || type == (int)brickType.AIR_UP) return true;

            return false;
        }

        /// <summary>
        /// Gives each NOT_PARSED wall a shape type from which of its four neighbours are open, and
        /// builds the collision strips only on those sides. The outer ring of the grid is skipped,
        /// so [i ± 1] and [j ± 1] always stay in range. That ring is always border LIGHTNING.
        /// </summary>
        private void ParseBrickTypes(BrickControl brickControl)
        {

            for (int i = 1; i < brickControl.Bricks.Length - 1; i++)
            {
                for (int j = 1; j < brickControl.Bricks[i].Length - 1; j++)
                {
                    // Each branch assigns Type before calling GetBrik. The tests run from most
                    // open sides to fewest: all four, then each set of three, then each pair, then
                    // single sides, so a tile with three open sides never falls into a two-side
                    // case. All sixteen open/closed combinations of the four neighbours are
                    // covered, so no interior NOT_PARSED tile keeps that type.
                    if (brickControl.Bricks[i][j].Type == (int)brickType.NOT_PARSED)
                    {
                        // No open neighbour gives FULL, a wall inside a solid mass. It gets no
                        // collision strips.
                        if (!CheckType(brickControl.Bricks[i - 1][j].Type) && !CheckType(brickControl.Bricks[i + 1][j].Type) && !CheckType(brickControl.Bricks[i][j - 1].Type) && !CheckType(brickControl.Bricks[i][j + 1].Type))
                        {
                            brickControl.Bricks[i][j].Type = (int)brickType.FULL;
                            GetBrik(ref brickControl.Bricks[i][j],ref brickControl);
                        }
                        else if (CheckType(brickControl.Bricks[i - 1][j].Type) && CheckType(brickControl.Bricks[i + 1][j].Type) && CheckType(brickControl.Bricks[i][j - 1].Type) && CheckType(brickControl.Bricks[i][j + 1].Type))
                        {
                            brickControl.Bricks[i][j].Type = (int)brickType.LEFT_RIGHT_UP_DOWN;
                            GetBrik(ref brickControl.Bricks[i][j],ref brickControl);
                            // All four sides are open. This is the same four-strip cut as a moving
                            // platform (top at full width, sides below it, bottom between the
                            // sides), but in world coordinates taken from this tile's Rect.
                            brickControl.Bricks[i][j].Rect1 = new Rectangle(brickControl.Bricks[i][j].Rect.X, brickControl.Bricks[i][j].Rect.Y, brickControl.Bricks[i][j].Rect.Width, GV.LevelOffsetCol);
                            brickControl.Bricks[i][j].Rect2 = new Rectangle(brickControl.Bricks[i][j].Rect.X, brickControl.Bricks[i][j].Rect.Y + GV.LevelOffsetCol, GV.LevelOffsetCol, brickControl.Bricks[i][j].Rect.Height - GV.LevelOffsetCol);
                            brickControl.Bricks[i][j].Rect3 = new Rectangle(brickControl.Bricks[i][j].Rect.X + brickControl.Bricks[i][j].Rect.Width - GV.LevelOffsetCol, brickControl.Bricks[i][j].Rect.Y + GV.LevelOffsetCol, GV.LevelOffsetCol, brickControl.Bricks[i][j].Rect.Height - GV.LevelOffsetCol);
                            brickControl.Bricks[i][j].Rect4 = new Rectangle(brickControl.Bricks[i][j].Rect.X + GV.LevelOffsetCol, brickControl.Bricks[i][j].Rect.Y + brickControl.Bricks[i][j].Rect.Height - GV.LevelOffsetCol, brickControl.Bricks[i][j].Rect.Width - 2 * GV.LevelOffsetCol, GV.LevelOffsetCol);
                        }
                        else if (CheckType(brickControl.Bricks[i - 1][j].Type) && CheckType(brickControl.Bricks[i + 1][j].Type) && CheckType(brickControl.Bricks[i][j + 1].Type))
                        {
                            // Left, right and down are open; up is closed.
                            brickControl.Bricks[i][j].Type = (int)brickType.LEFT_RIGHT_DOWN;
                            GetBrik(ref brickControl.Bricks[i][j],ref brickControl);
                            // Rect1 and Rect3 run the full height down the left and right edges,
                            // and Rect2 is the bottom strip between them. GV.LevelSize is used
                            // where Rect.Width or Rect.Height would give the same value.
                            brickControl.Bricks[i][j].Rect1 = new Rectangle(brickControl.Bricks[i][j].Rect.X, brickControl.Bricks[i][j].Rect.Y, GV.LevelOffsetCol, brickControl.Bricks[i][j].Rect.Height);
                            brickControl.Bricks[i][j].Rect2 = new Rectangle(brickControl.Bricks[i][j].Rect.X + GV.LevelOffsetCol, brickControl.Bricks[i][j].Rect.Y + GV.LevelSize - GV.LevelOffsetCol, brickControl.Bricks[i][j].Rect.Width - GV.LevelOffsetCol - GV.LevelOffsetCol, GV.LevelOffsetCol);
                            brickControl.Bricks[i][j].Rect3 = new Rectangle(brickControl.Bricks[i][j].Rect.X + GV.LevelSize - GV.LevelOffsetCol, brickControl.Bricks[i][j].Rect.Y, GV.LevelOffsetCol, brickControl.Bricks[i][j].Rect.Height);
                            // Rect4 sits outside the tile, one strip above its top edge and one
                            // strip wider than the tile on each side. For a tile Rect at (100, 60)
                            // of size 40 with strips of 5, Rect4 is (95, 55, 50, 5).
                            brickControl.Bricks[i][j].Rect4 = new Rectangle(brickControl.Bricks[i][j].Rect.X - GV.LevelOffsetCol, brickControl.Bricks[i][j].Rect.Y - GV.LevelOffsetCol, brickControl.Bricks[i][j].Rect.Width + GV.LevelOffsetCol + GV.LevelOffsetCol, GV.LevelOffsetCol);
                        }
                        else if (CheckType(brickControl.Bricks[i - 1][j].Type) && CheckType(brickControl.Bricks[i + 1][j].Type) && CheckType(brickControl.Bricks[i][j - 1].Type))
                        {
                            // Left, right and up are open; down is closed. Rect2 is the top strip
                            // at full width, Rect1 and Rect3 are the side strips below it, and
                            // there is no bottom strip.
                            brickControl.Bricks[i][j].Type = (int)brickType.LEFT_RIGHT_UP;
                            GetBrik(ref brickControl.Bricks[i][j],ref brickControl);
                            brickControl.Bricks[i][j].Rect1 = new Rectangle(brickControl.Bricks[i][j].Rect.X, brickControl.Bricks[i][j].Rect.Y + GV.LevelOffsetCol, GV.LevelOffsetCol, brickControl.Bricks[i][j].Rect.Height - GV.LevelOffsetCol);
                            brickControl.Bricks[i][j].Rect2 = new Rectangle(brickControl.Bricks[i][j].Rect.X, brickControl.Bricks[i][j].Rect.Y, brickControl.Bricks[i][j].Rect.Width, GV.LevelOffsetCol);
                            brickControl.Bricks[i][j].Rect3 = new Rectangle(brickControl.Bricks[i][j].Rect.X + GV.LevelSize - GV.LevelOffsetCol, brickControl.Bricks[i][j].Rect.Y + GV.LevelOffsetCol, GV.LevelOffsetCol, brickControl.Bricks[i][j].Rect.Height - GV.LevelOffsetCol);
                        }
                        else if (CheckType(brickControl.Bricks[i][j - 1].Type) && CheckType(brickControl.Bricks[i][j + 1].Type) && CheckType(brickControl.Bricks[i - 1][j].Type))
                        {
                            // Up, down and left are open. This gives a top strip at full width, a
                            // left strip below it, and a bottom strip that starts after the left
                            // strip so the two do not overlap.
                            brickControl.Bricks[i][j].Type = (int)brickType.UP_DOWN_LEFT;
                            GetBrik(ref brickControl.Bricks[i][j],ref brickControl);
                            brickControl.Bricks[i][j].Rect1 = new Rectangle(brickControl.Bricks[i][j].Rect.X, brickControl.Bricks[i][j].Rect.Y, brickControl.Bricks[i][j].Rect.Width, GV.LevelOffsetCol);
                            brickControl.Bricks[i][j].Rect2 = new Rectangle(brickControl.Bricks[i][j].Rect.X, brickControl.Bricks[i][j].Rect.Y + GV.LevelOffsetCol, GV.LevelOffsetCol, brickControl.Bricks[i][j].Rect.Height - GV.LevelOffsetCol);
                            brickControl.Bricks[i][j].Rect3 = new Rectangle(brickControl.Bricks[i][j].Rect.X + GV.LevelOffsetCol, brickControl.Bricks[i][j].Rect.Y + brickControl.Bricks[i][j].Rect.Height - GV.LevelOffsetCol, brickControl.Bricks[i][j].Rect.Width - GV.LevelOffsetCol, GV.LevelOffsetCol);
                        }
                        else if (CheckType(brickControl.Bricks[i][j - 1].Type) && CheckType(brickControl.Bricks[i][j + 1].Type) && CheckType(brickControl.Bricks[i][j + 1].Type) && CheckType(brickControl.Bricks[i + 1][j].Type))
                        {
                            // Up, down and right are open. This gives a top strip at full width, a
                            // right strip below it, and a bottom strip that stops where the right
                            // strip begins.
                            brickControl.Bricks[i][j].Type = (int)brickType.UP_DOWN_RIGHT;
                            GetBrik(ref brickControl.Bricks[i][j],ref brickControl);
                            brickControl.Bricks[i][j].Rect1 = new Rectangle(brickControl.Bricks[i][j].Rect.X, brickControl.Bricks[i][j].Rect.Y, brickControl.Bricks[i][j].Rect.Width, GV.LevelOffsetCol);
                            brickControl.Bricks[i][j].Rect2 = new Rectangle(brickControl.Bricks[i][j].Rect.X + brickControl.Bricks[i][j].Rect.Width - GV.LevelOffsetCol, brickControl.Bricks[i][j].Rect.Y + GV.LevelOffsetCol, GV.LevelOffsetCol, brickControl.Bricks[i][j].Rect.Height - GV.LevelOffsetCol);
                            brickControl.Bricks[i][j].Rect3 = new Rectangle(brickControl.Bricks[i][j].Rect.X, brickControl.Bricks[i][j].Rect.Y + brickControl.Bricks[i][j].Rect.Height - GV.LevelOffsetCol, brickControl.Bricks[i][j].Rect.Width - GV.LevelOffsetCol, GV.LevelOffsetCol);
                        }
                        else if (CheckType(brickControl.Bricks[i][j - 1].Type) && CheckType(brickControl.Bricks[i][j + 1].Type))
                        {
                            // Only up and down are open. Full-width strips run along the top and
                            // bottom, with nothing on the sides.
                            brickControl.Bricks[i][j].Type = (int)brickType.UP_DOWN;
                            GetBrik(ref brickControl.Bricks[i][j],ref brickControl);
                            brickControl.Bricks[i][j].Rect1 = new Rectangle(brickControl.Bricks[i][j].Rect.X, brickControl.Bricks[i][j].Rect.Y, brickControl.Bricks[i][j].Rect.Width, GV.LevelOffsetCol);
                            brickControl.Bricks[i][j].Rect2 = new Rectangle(brickControl.Bricks[i][j].Rect.X, brickControl.Bricks[i][j].Rect.Y + brickControl.Bricks[i][j].Rect.Height - GV.LevelOffsetCol, brickControl.Bricks[i][j].Rect.Width, GV.LevelOffsetCol);
                        }
                        else if (CheckType(brickControl.Bricks[i - 1][j].Type) && CheckType(brickControl.Bricks[i + 1][j].Type))
                        {
                            // Only left and right are open. Full-height strips run down both
                            // sides.
                            brickControl.Bricks[i][j].Type = (int)brickType.LEFT_RIGHT;
                            GetBrik(ref brickControl.Bricks[i][j],ref brickControl);
                            brickControl.Bricks[i][j].Rect1 = new Rectangle(brickControl.Bricks[i][j].Rect.X, brickControl.Bricks[i][j].Rect.Y, GV.LevelOffsetCol, brickControl.Bricks[i][j].Rect.Height);
                            brickControl.Bricks[i][j].Rect2 = new Rectangle(brickControl.Bricks[i][j].Rect.X + GV.LevelSize - GV.LevelOffsetCol, brickControl.Bricks[i][j].Rect.Y, GV.LevelOffsetCol, brickControl.Bricks[i][j].Rect.Height);
                        }
                        else if (CheckType(brickControl.Bricks[i - 1][j].Type) && CheckType(brickControl.Bricks[i][j - 1].Type))
                        {
                            // Left and up are open. This gives a top strip at full width and a
                            // left strip below it.
                            brickControl.Bricks[i][j].Type = (int)brickType.LEFT_UP;
                            GetBrik(ref brickControl.Bricks[i][j],ref brickControl);
                            brickControl.Bricks[i][j].Rect1 = new Rectangle(brickControl.Bricks[i][j].Rect.X, brickControl.Bricks[i][j].Rect.Y, brickControl.Bricks[i][j].Rect.Width, GV.LevelOffsetCol);
                            brickControl.Bricks[i][j].Rect2 = new Rectangle(brickControl.Bricks[i][j].Rect.X, brickControl.Bricks[i][j].Rect.Y + GV.LevelOffsetCol, GV.LevelOffsetCol, brickControl.Bricks[i][j].Rect.Height - GV.LevelOffsetCol);
                        }
                        else if (CheckType(brickControl.Bricks[i + 1][j].Type) && CheckType(brickControl.Bricks[i][j - 1].Type))
                        {
                            // Right and up are open. This gives a top strip at full width and a
                            // right strip below it.
                            brickControl.Bricks[i][j].Type = (int)brickType.RIGHT_UP;
                            GetBrik(ref brickControl.Bricks[i][j],ref brickControl);
                            brickControl.Bricks[i][j].Rect1 = new Rectangle(brickControl.Bricks[i][j].Rect.X, brickControl.Bricks[i][j].Rect.Y, brickControl.Bricks[i][j].Rect.Width, GV.LevelOffsetCol);
                            brickControl.Bricks[i][j].Rect2 = new Rectangle(brickControl.Bricks[i][j].Rect.X + GV.LevelSize - GV.LevelOffsetCol, brickControl.Bricks[i][j].Rect.Y + GV.LevelOffsetCol, GV.LevelOffsetCol, brickControl.Bricks[i][j].Rect.Height - GV.LevelOffsetCol);
                        }
                        else if (CheckType(brickControl.Bricks[i - 1][j].Type) && CheckType(brickControl.Bricks[i][j + 1].Type))
                        {
                            // Left and down are open. This gives a full-height left strip and a
                            // bottom strip to its right.
                            brickControl.Bricks[i][j].Type = (int)brickType.LEFT_DOWN;
                            GetBrik(ref brickControl.Bricks[i][j],ref brickControl);
                            brickControl.Bricks[i][j].Rect1 = new Rectangle(brickControl.Bricks[i][j].Rect.X, brickControl.Bricks[i][j].Rect.Y, GV.LevelOffsetCol, brickControl.Bricks[i][j].Rect.Height);
                            brickControl.Bricks[i][j].Rect2 = new Rectangle(brickControl.Bricks[i][j].Rect.X + GV.LevelOffsetCol, brickControl.Bricks[i][j].Rect.Y + GV.LevelSize - GV.LevelOffsetCol, brickControl.Bricks[i][j].Rect.Width - GV.LevelOffsetCol, GV.LevelOffsetCol);
                        }
                        else if (CheckType(brickControl.Bricks[i + 1][j].Type) && CheckType(brickControl.Bricks[i][j + 1].Type))
                        {
                            // Right and down are open. This gives a full-height right strip and a
                            // bottom strip to its left.
                            brickControl.Bricks[i][j].Type = (int)brickType.RIGHT_DOWN;
                            GetBrik(ref brickControl.Bricks[i][j],ref brickControl);
                            brickControl.Bricks[i][j].Rect1 = new Rectangle(brickControl.Bricks[i][j].Rect.X + GV.LevelSize - GV.LevelOffsetCol, brickControl.Bricks[i][j].Rect.Y, GV.LevelOffsetCol, brickControl.Bricks[i][j].Rect.Height);
                            brickControl.Bricks[i][j].Rect2 = new Rectangle(brickControl.Bricks[i][j].Rect.X, brickControl.Bricks[i][j].Rect.Y + GV.LevelSize - GV.LevelOffsetCol, brickControl.Bricks[i][j].Rect.Width - GV.LevelOffsetCol, GV.LevelOffsetCol);
                        }
                        else if (CheckType(brickControl.Bricks[i][j - 1].Type))
                        {
                            // From here on exactly one side is open, and only that side gets a
                            // strip: the top here, then the bottom, the left and the right.
                            brickControl.Bricks[i][j].Type = (int)brickType.UP;
                            GetBrik(ref brickControl.Bricks[i][j],ref brickControl);
                            brickControl.Bricks[i][j].Rect1 = new Rectangle(brickControl.Bricks[i][j].Rect.X, brickControl.Bricks[i][j].Rect.Y, brickControl.Bricks[i][j].Rect.Width, GV.LevelOffsetCol);
                        }
                        else if (CheckType(brickControl.Bricks[i][j + 1].Type))
                        {
                            brickControl.Bricks[i][j].Type = (int)brickType.DOWN;
                            GetBrik(ref brickControl.Bricks[i][j],ref brickControl);
                            brickControl.Bricks[i][j].Rect1 = new Rectangle(brickControl.Bricks[i][j].Rect.X, brickControl.Bricks[i][j].Rect.Y + brickControl.Bricks[i][j].Rect.Height - GV.LevelOffsetCol, brickControl.Bricks[i][j].Rect.Width, GV.LevelOffsetCol);
                        }
                        else if (CheckType(brickControl.Bricks[i - 1][j].Type))
                        {
                            brickControl.Bricks[i][j].Type = (int)brickType.LEFT;
                            GetBrik(ref brickControl.Bricks[i][j],ref brickControl);
                            brickControl.Bricks[i][j].Rect1 = new Rectangle(brickControl.Bricks[i][j].Rect.X, brickControl.Bricks[i][j].Rect.Y, GV.LevelOffsetCol, brickControl.Bricks[i][j].Rect.Height);
                        }
                        else if (CheckType(brickControl.Bricks[i + 1][j].Type))
                        {
                            brickControl.Bricks[i][j].Type = (int)brickType.RIGHT;
                            GetBrik(ref brickControl.Bricks[i][j],ref brickControl);
                            brickControl.Bricks[i][j].Rect1 = new Rectangle(brickControl.Bricks[i][j].Rect.X + brickControl.Bricks[i][j].Rect.Width - GV.LevelOffsetCol, brickControl.Bricks[i][j].Rect.Y, GV.LevelOffsetCol, brickControl.Bricks[i][j].Rect.Height);
                        }
                    }
                    else
                    {
                        // Non-wall tiles. Updrafts get styling, a hitbox and a place in
                        // AirUpPlaces. FIRE gets its back animation reset. LIGHTNING goes through
                        // GetBrik, which changes nothing for it. NONE is left alone.
                        if (brickControl.Bricks[i][j].Type == (int)brickType.AIR_UP)// up
                        {
                            GetBrik(ref brickControl.Bricks[i][j],ref brickControl);
                            // The updraft hitbox is the full tile width with one strip trimmed off
                            // the top and one off the bottom. A tile Rect at (100, 60) of size 40
                            // with strips of 5 gives (100, 65, 40, 30).
                            brickControl.Bricks[i][j].Rect1 = new Rectangle(brickControl.Bricks[i][j].Rect.X, brickControl.Bricks[i][j].Rect.Y + GV.LevelOffsetCol, brickControl.Bricks[i][j].Rect.Width, brickControl.Bricks[i][j].Rect.Height - GV.LevelOffsetCol - GV.LevelOffsetCol);
                            // AirUpPlaces stores grid indices (column, row), not world
                            // coordinates.
                            brickControl.AirUpPlaces.Add(new Point(i,j));
                        }
                        else if (brickControl.Bricks[i][j].Type == (int)brickType.FIRE)
                        {
                            GetBrik(ref brickControl.Bricks[i][j],ref brickControl);
                        }
                        else if (brickControl.Bricks[i][j].Type == (int)brickType.LIGHTNING)
                        {
                            GetBrik(ref brickControl.Bricks[i][j],ref brickControl);
                        }
                    }
                }
            }
        }
    }
}
