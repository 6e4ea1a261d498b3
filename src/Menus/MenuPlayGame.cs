/*
 * Runs one playable level. Load reads GV.pictureCollName and from it picks three hint lines, four
 * enemy codes, a time limit and GV.killAllEnemy. It then reads every pixel of GT.colorLevel and
 * lets LevelColorParser build the LevelComponents that hold the level. Update steps those
 * components each frame and acts on their result. A loss reloads the same level. A win raises the
 * level number, loads the next color texture, saves progress when a signed-in gamer and a
 * connected storage device are present, and reloads; after level 42 it wraps to 0 and switches to
 * the credits. Start leaves to the pause menu. Draw renders the level and, while GV.startLabel is
 * set, a label with the level number and hints at a random offset.
 */
#region Using Statements
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Storage;
// Custom controls
using Robot_Platformer.Helpers;

using Robot_Platformer.Level;
using Robot_Platformer.Level.ParserControls;
using Robot_Platformer.Level.Sprites;
using Robot_Platformer.Level.Sprites.GameControls;
#endregion

namespace Robot_Platformer.Menus
{
    class MenuPlayGame : MenuAbstract
    {

        // ------------------- Class ------------------------------
        #region level creation

        // game components
        private LevelComponents levelComponents;
        /// <summary>
        /// Random offset shared by the start label and all of its text, with X in 0..699 and Y in
        /// 0..149. It is rolled anew only on a win, so after a loss the label reappears in the same
        /// place.
        /// </summary>
        private Vector2 randomPos;

        // Color for level background
        private Color colorBackGround = Color.DarkGoldenrod;
        #endregion
        // ------------------- Class ------------------------------

        public MenuPlayGame() : base(MENUTYPES.PLAYGAME)
        {
            // Rolls the first offset at construction, before any level has been won.
            randomPos = new Vector2(GM.random.Next(700), GM.random.Next(150));
        }

        /// <summary>
        /// Game time after which Up can dismiss the start label and "Press A" is drawn. Load
        /// overwrites it, so 3000 only holds before the first Load.
        /// </summary>
        float timePress = 3000;

        /// <summary>
        /// Rebuilds the whole level from scratch. Update calls it again after every loss and every
        /// win, so presence, GV.Init, the hint texts, the enemy codes and timePress are all reset
        /// on each restart.
        /// </summary>
        public override void Load(GraphicsDeviceManager graphics, ref InputManager im)
        {

            // Each signed-in gamer's presence is set to Playing, with the current level number as
            // the presence value.
            foreach (SignedInGamer signedInGamer in Gamer.SignedInGamers)
            {
                signedInGamer.Presence.PresenceMode = GamerPresenceMode.Playing;
                signedInGamer.Presence.PresenceValue = GV.pictureCollName;
            }


            GV.Init();

            #region number of the levels

            // One Color per pixel, filled row by row by GetData. For example, a 200x30 texture
            // gives 6000 entries, and the width and height passed to the parser tell it how to
            // index them.
            var colorData = new Color[GT.colorLevel.Width * GT.colorLevel.Height];
            GT.colorLevel.GetData<Color>(colorData);

            // ----------------------------- parser -----------------------------
            #region parser
            //parser to use
            LevelColorParser parserColor = new LevelColorParser();


            // prameters for level start
            float timeToFinish = 0;
            // Enemy codes for the four enemy colours, used by every level whose case does not
            // override them. timeToFinish 0 means no time limit.
            int typeOfE_Fly = (int)EnemyType.ROBOT_SMALL_WALK;
            // Only the argument slot decides how the parser uses each code; a variable's name and
            // the enemy code it holds do not have to match, so typeOfE_Walk defaults to
            // ROBOT_CHAOS_FLY.
            int typeOf_hidingAttack = (int)EnemyType.ROBOT_HIGH_WALK;
            int typeOfE_Walk = (int)EnemyType.ROBOT_CHAOS_FLY;
            int typeOfE_Walk_Shooter = (int)EnemyType.ROBOT_HIDE_ATTACK;

            // This is reset on every load so that a level whose case does not set it starts with
            // false. For example, after level 33 sets true, level 34 loads with false.
            GV.killAllEnemy = false;
            #endregion
            // Picks the per-level settings. A value outside 0..42 matches no case, which keeps the
            // previous hint lines and uses all the defaults.
            switch (GV.pictureCollName)
            {
                // A case that sets only texts uses all four default enemy codes and timeToFinish
                // 0.
                case 0:
                    #region Here we go again
                    firstText = "Here we go again:";
                    secondText = "Run, jump, crawl and";
                    thirdText = "The end door is a spiral";
                    #endregion
                    break;
                case 1:
                    #region Jump on clouds
                    firstText = "Jump on clouds.";
                    secondText = "press and hold down";
                    thirdText = "...the A- or X-button";
                    #endregion
                    break;
                case 2:
                    #region the unwritten goal
                    firstText = "When playing - the main";
                    secondText = "objective and goal";
                    thirdText = "is written in the button";
                    // Only the first enemy slot changes here; the other three keep their defaults.
                    typeOfE_Fly = (int)EnemyType.MONSTER_ATTACK;
                    #endregion
                    break;
                case 3:
                    #region Do you want a heart?
                    firstText = "your energy is low";
                    secondText = "if the level is dark";
                    thirdText = "    ...have a heart";
                    #endregion
                    break;
                case 4:
                    #region All robots? Not a problem
                    firstText = "You do not have to...";
                    secondText = "Shot circuit the robots...";
                    thirdText = "Just go to the exit-spiral";
                    typeOfE_Fly = (int)EnemyType.ROBOT_HIDE_ATTACK;
                    #endregion
                    break;
                case 5:
                    #region Do I have to circuit the robots?
                    firstText = "You DO have to short";
                    secondText = "circuit the robots and ";
                    thirdText = "then go to the exit-spiral";
                    typeOfE_Walk_Shooter = (int)EnemyType.ROBOT_HIGH_WALK;
                    // The hint lines say every robot must be short circuited, and killAllEnemy is
                    // set together with them; cases 6, 7, 10, 19, 20, 24, 26, 30 and 33 pair them
                    // the same way.
                    GV.killAllEnemy = true;
                    #endregion
                    break;
                case 6:
                    #region Robots again? yep this is one of them
                    firstText = "Shot circuit the enemies...";
                    secondText = "Shoot by pressing the";
                    thirdText = "LT or RT";
                    GV.killAllEnemy = true;
                    typeOfE_Fly = (int)EnemyType.ROBOT_HIGH_WALK;
                    #endregion
                    break;
                case 7:
                    #region Timetrail
                    firstText = "there is some enemies  ";
                    secondText = "you only jump on...";
                    thirdText = "two times and on time: 30 sec...         ";
                    typeOfE_Fly = (int)EnemyType.ROBOT_HIGH_WALK_SHIELD;
                    GV.killAllEnemy = true;
                    // Levels 7, 15, 18, 27, 28 and 33 set a nonzero timeToFinish; all other levels
                    // pass 0.
                    timeToFinish = 20;
                    #endregion
                    break;
                case 8:
                    #region Wich way?
                    firstText = "Wich way do you go?";
                    secondText = "Up or down?";
                    thirdText = "It's all up to you!";
                    typeOfE_Fly = (int)EnemyType.ROBOT_CHAOS_FLY_SHOOT;
                    typeOfE_Walk_Shooter = (int)EnemyType.ROBOT_HIDE_ATTACK;
                    #endregion
                    break;
                case 9:
                    #region Go Down
                    firstText = "Down you go...";
                    secondText = "   ...and go...";
                    thirdText = "      ...  ..  . .";
                    #endregion
                    break;
                case 10:
                    #region Long hard way
                    firstText = "Short circuit all automatically";
                    secondText = "guided machines...";
                    thirdText = "    -> then exit...";
                    typeOfE_Fly = (int)EnemyType.ROBOT_HIGH_WALK;
                    GV.killAllEnemy = true;
                    #endregion
                    break;
                case 11:
                    #region stop robots
                    firstText = "Just get to the exit...";
                    secondText = "Come on...";
                    thirdText = "what are you waiting for?";
                    typeOfE_Fly = (int)EnemyType.ROBOT_HIDE_ATTACK;
                    #endregion
                    break;
                case 12:
                    #region the long path
                    firstText = "Jump on the clouds...";
                    secondText = "...Up you go...";
                    thirdText = "     ...Feel the joy...";
                    typeOfE_Fly = (int)EnemyType.ROBOT_CHAOS_FLY_SHOOT;
                    #endregion
                    break;
                case 13:
                    #region Which path is right
                    firstText = "You have to be fast or slow...";
                    secondText = "You have to choose your path";
                    thirdText = "...become the robotplatformer...";
                    #endregion
                    break;
                case 14:
                    #region the wrong way?
                    firstText = "Ahh the fire elevtor...";
                    secondText = "thank god...";
                    thirdText = "survive the flames...";
                    #endregion
                    break;
                case 15:
                    #region don't rush
                    firstText = "Run, sky jump, run, fall,";
                    secondText = "run, sky jump, run, exit...";
                    thirdText = "All in 40 sec...";
                    typeOfE_Fly = (int)EnemyType.BOMB_FLY;
                    typeOfE_Walk_Shooter = (int)EnemyType.ROBOT_HIGH_WALK;
                    timeToFinish = 35;
                    #endregion
                    break;
                case 16:
                    #region Music in the elevator
                    firstText = "Fortunately, ";
                    secondText = "there is music";
                    thirdText = "in the elevator...";
                    typeOfE_Fly = (int)EnemyType.MONSTER_ATTACK;
                    typeOfE_Walk_Shooter = (int)EnemyType.ROBOT_HIDE_ATTACK;
                    #endregion
                    break;
                case 17:
                    #region Starting point
                    firstText = "A classic robotplatformer...";
                    secondText = "You know what to do..!";
                    thirdText = "You know...";
                    typeOfE_Fly = (int)EnemyType.AIR_ATTACK;
                    typeOfE_Walk_Shooter = (int)EnemyType.ROBOT_CHAOS_FLY_SHOOT;
                    // Level 17 overrides all four enemy slots, as levels 20, 23, 29 and 33 do.
                    typeOf_hidingAttack = (int)EnemyType.ROBOT_HIDE_ATTACK;
                    typeOfE_Walk = (int)EnemyType.ROBOT_HIGH_WALK;
                    #endregion
                    break;
                case 18:
                    #region much clouds
                    firstText = "It is very cloudy...";
                    secondText = "And I can not see anything...";
                    thirdText = "The clock is ticking: 32 sec...";
                    timeToFinish = 32;
                    #endregion
                    break;
                case 19:
                    #region Frogman
                    firstText = "Jump, JUmp,JUMp, JUMP..!";
                    // Empty lines are still queued in Draw but show nothing on the label.
                    secondText = "";
                    thirdText = "";
                    typeOfE_Fly = (int)EnemyType.ROBOT_HIDE_ATTACK;
                    GV.killAllEnemy = true;
                    #endregion
                    break;
                case 20:
                    #region short up circuit
                    firstText = "Short circuit all robots";
                    secondText = "and go to the exit...";
                    thirdText = "...spiral...";
                    typeOfE_Fly = (int)EnemyType.ROBOT_HIGH_WALK_SHIELD;
                    typeOfE_Walk_Shooter = (int)EnemyType.WALL_ATTACK_DOWN;
                    typeOf_hidingAttack = (int)EnemyType.ROBOT_SMALL_WALK;
                    typeOfE_Walk = (int)EnemyType.ROBOT_HIGH_WALK;
                    GV.killAllEnemy = true;
                    #endregion
                    break;
                case 21:
                    #region throu the fire
                    firstText = "Do not be caught...";
                    secondText = "in the fire...";
                    thirdText = "Fly through the fire...";
                    #endregion
                    break;
                case 22:
                    #region The long way
                    firstText = "The robots will shoot...";
                    secondText = "And then shoot some more...";
                    thirdText = "You must run, run, run...";
                    typeOfE_Fly = (int)EnemyType.ROBOT_CHAOS_FLY_SHOOT;
                    #endregion
                    break;
                case 23:
                    #region choose your path - 1
                    firstText = "fast. faster. fastest...";
                    secondText = "...and select...";
                    thirdText = "...the correct path...";
                    // All but typeOfE_Walk repeat the defaults.
                    typeOfE_Fly = (int)EnemyType.ROBOT_SMALL_WALK;
                    typeOfE_Walk_Shooter = (int)EnemyType.ROBOT_HIDE_ATTACK;
                    typeOf_hidingAttack = (int)EnemyType.ROBOT_HIGH_WALK;
                    typeOfE_Walk = (int)EnemyType.ROBOT_HIGH_WALK;
                    #endregion
                    break;
                case 24:
                    #region little monster
                    firstText = "Robot Monster:";
                    secondText = "'Show yourselves, and I";
                    thirdText = "promise you a painless death'";
                    typeOfE_Fly = (int)EnemyType.MONSTER_ATTACK;
                    GV.killAllEnemy = true;
                    #endregion
                    break;
                case 25:
                    #region One heart is good
                    firstText = "if necessary...";
                    secondText = "...go back...";
                    thirdText = "...and have a heart";
                    typeOfE_Fly = (int)EnemyType.ROBOT_HIGH_WALK_SHIELD;
                    typeOfE_Walk_Shooter = (int)EnemyType.ROBOT_HIGH_WALK;
                    #endregion
                    break;
                case 26:
                    #region fire must be extinguished
                    firstText = "Fire is dangerous...";
                    secondText = "fire hurts...";
                    thirdText = "fire bad...";
                    typeOfE_Fly = (int)EnemyType.ROBOT_HIDE_ATTACK;
                    GV.killAllEnemy = true;
                    #endregion
                    break;
                case 27:
                    #region the little maze
                    firstText = "A maze for you to overcome...";
                    secondText = "Then Robotplatformer";
                    thirdText = "you will become...";
                    timeToFinish = 27;
                    #endregion
                    break;
                case 28:
                    #region the fastest way
                    firstText = "You must be fast";
                    secondText = "to win:";
                    thirdText = "       - 28 sec...";
                    timeToFinish = 28;
                    #endregion
                    break;
                case 29:
                    #region choose your path - 2
                    firstText = "this level has it all...";
                    secondText = "...chaos...";
                    thirdText = "find a way...";
                    typeOfE_Fly = (int)EnemyType.MONSTER_ATTACK;
                    typeOfE_Walk_Shooter = (int)EnemyType.BOMB_FLY;
                    typeOf_hidingAttack = (int)EnemyType.ROBOT_HIDE_ATTACK;
                    typeOfE_Walk = (int)EnemyType.ROBOT_HIDE_ATTACK;
                    #endregion
                    break;
                case 30:
                    #region Monster
                    firstText = "Jump the robots...";
                    secondText = "Get them all...";
                    thirdText = "";
                    typeOfE_Fly = (int)EnemyType.WALL_BREAK;
                    GV.killAllEnemy = true;
                    #endregion
                    break;
                case 31:
                    #region the easy way
                    firstText = "Get to the exit-spiral,";
                    secondText = "but beware robots...";
                    thirdText = "hiding in your path";
                    typeOfE_Fly = (int)EnemyType.ROBOT_HIDE_ATTACK;
                    #endregion
                    break;
                case 32:
                    #region run and attack
                    firstText = "Run and attack...";
                    secondText = "But not too mush";
                    thirdText = "";
                    typeOfE_Fly = (int)EnemyType.ROBOT_HIGH_WALK;
                    typeOfE_Walk_Shooter = (int)EnemyType.AIR_ATTACK;
                    #endregion
                    break;
                case 33:
                    #region super hard
                    firstText = "the clock is ticking...";
                    secondText = "tik tak * 28 = loose";
                    thirdText = "";
                    typeOfE_Fly = (int)EnemyType.WALL_BREAK;
                    typeOfE_Walk_Shooter = (int)EnemyType.ROBOT_HIDE_ATTACK;
                    typeOf_hidingAttack = (int)EnemyType.ROBOT_HIGH_WALK_LEGS;
                    typeOfE_Walk = (int)EnemyType.ROBOT_HIGH_WALK_LEGS;
                    timeToFinish = 28;
                    GV.killAllEnemy = true;
                    #endregion
                    break;
                case 34:
                    #region the hard way
                    firstText = "come out ... ";
                    secondText = "...wherever you are...";
                    thirdText = "...exit spiral...";
                    typeOfE_Fly = (int)EnemyType.AIR_ATTACK;
                    #endregion
                    break;
                case 35:
                    #region super easy
                    firstText = "it would be... ";
                    secondText = "   ...a picnic for you.";
                    thirdText = "           GO! GO! GO!";
                    typeOfE_Fly = (int)EnemyType.ROBOT_HIDE_ATTACK;
                    #endregion
                    break;
                case 36:
                    #region skysurfing
                    firstText = "...Skysurfing...";
                    secondText = "...is in vogue...";
                    thirdText = "";
                    #endregion
                    break;
                case 37:
                    #region more hearts
                    firstText = "Remember to ";
                    secondText = "take a heart";
                    thirdText = "if necessary...";
                    typeOfE_Fly = (int)EnemyType.ROBOT_HIGH_WALK_SHIELD;
                    #endregion
                    break;
                case 38:
                    #region waves
                    firstText = "It is a wave of robots... ";
                    secondText = "floor and ceiling...";
                    thirdText = "";
                    typeOfE_Fly = (int)EnemyType.ROBOT_HIDE_ATTACK;
                    #endregion
                    break;
                case 39:
                    #region waves part 2
                    firstText = "Weather report:";
                    secondText = "It's raining with robots...";
                    thirdText = "- Ohh NO not again..!";
                    typeOfE_Fly = (int)EnemyType.ROBOT_HIGH_WALK_LEGS;
                    typeOfE_Walk_Shooter = (int)EnemyType.ROBOT_HIDE_ATTACK;
                    #endregion
                    break;
                case 40:
                    #region the pro level - jump and then hover
                    firstText = "Can you jump ";
                    secondText = "and THEN hover";
                    thirdText = "at rhe right time?";
                    #endregion
                    break;
                case 41:
                    #region fa far
                    firstText = "Do not think too much";
                    secondText = "about all the hiding robots...";
                    thirdText = "";
                    typeOfE_Fly = (int)EnemyType.ROBOT_HIDE_ATTACK;
                    #endregion
                    break;
                case 42:
                    #region End game
                    firstText = "This is the last level";
                    secondText = "Good luck... :)";
                    thirdText = "";
                    typeOfE_Fly = (int)EnemyType.ROBOT_HIDE_ATTACK;
                    #endregion
                    break;
            }


            // All per-level choices made above reach the level only through these arguments.
            levelComponents = parserColor.parse(im, colorData, GT.colorLevel.Width, GT.colorLevel.Height,
                                               timeToFinish, typeOfE_Fly, typeOf_hidingAttack, typeOfE_Walk, typeOfE_Walk_Shooter);

            #endregion



            // Delays both dismissal and "Press A" by 1500 units of GV.TotalGameTime after each
            // load and reload, including those after a loss or a win.
            timePress = GV.TotalGameTime + 1500;
        }


        /// <summary>
        /// Hint lines set by Load's switch and drawn on the start label. They keep their last
        /// values when no case matches.
        /// </summary>
        string firstText = "";
        string secondText = "";
        string thirdText = "";

        // Update
        public override void Update(ref MenuAbstract[] menus, ref InputManager im, GraphicsDeviceManager graphics, ContentManager content)
        {
            // While the menu is inactive, only goActiveAndVisual runs; the level is neither
            // updated nor left.
            if (active)
            {

                // Start leaves the level: queued text is cleared and the viewport restored before
                // handing over to the pause menu.
                if (im.StartPressed(false))
                {
                    SoundControl.AddSound(soundType.SMALL_EXPLOSION);
                    TextWriter.Clear();
                    // Draw also resets the viewport after rendering the level, so the pause menu
                    // is handed the default full viewport rather than whatever the level last set.
                    graphics.GraphicsDevice.Viewport = GV.defaultVP;
                    active = false;
                    visible = false;
                    // The level components are kept as they are, so nothing here forces a reload
                    // before the next Update of this menu.
                    menus[(int)MENUTYPES.PAUSE_TOMAINMENU].Active = true;
                }
                else
                {


                    // ------------------------------------------------------
                    if ((GV.startLabel && (im.UpPressed(im.mainPlayer) || im.UpPressed(im.secondPlayer))) && GV.TotalGameTime > timePress)
                        GV.startLabel = false;
                    // The level keeps updating while the start label is shown. Just above, the
                    // label is dropped only when either player presses Up after timePress has
                    // passed.
                    gameStates finish = levelComponents.Update();
                    // Any other state returned by Update matches no case, and the level simply
                    // continues.
                    switch (finish)
                    {
                        case gameStates.LOOSE:
                            {
                                // The label is shown again and the same level is rebuilt from the
                                // same texture. randomPos is left unchanged.
                                GV.startLabel = true;
                                Load(graphics, ref im);
                                break;
                            }
                        case gameStates.WIN:
                            {
                                // A new offset is rolled only on a win, so the next level's label
                                // moves.
                                randomPos = new Vector2(GM.random.Next(700), GM.random.Next(150));
                                SoundControl.AddSound(soundType.WIN);
                                // The level number is raised before the texture is loaded and
                                // before the save, so both use the next level.
                                GV.pictureCollName++;
                                // 43 is one past the last level (42): wrap to 0 and switch to the
                                // credits. The texture is not reloaded in this branch, so
                                // GT.colorLevel still holds the old image when Load runs below.
                                if (GV.pictureCollName == 43)
                                {
                                    GV.pictureCollName = 0;
                                    active = false;
                                    visible = false;
                                    menus[(int)MENUTYPES.CREDITS].Active = true;
                                }
                                else
                                {
                                    // The asset name is the folder plus the level number. For
                                    // example, after winning level 4 this loads "_COLOR_LEVEL/5".
                                    GT.colorLevel = content.Load<Texture2D>("_COLOR_LEVEL/" +
                                        GV.pictureCollName.ToString());
                                }



                                // Progress is saved only outside trial mode; in trial mode the
                                // game goes straight to the reload.
                                if (!Guide.IsTrialMode)
                                {
                                    // Get gamer
                                    gamer = Gamer.SignedInGamers[im.mainPlayer];
                                    // With no gamer signed in at the main player's index, the
                                    // sign-in guide is offered for one pane without requiring an
                                    // online profile, and this win is not saved.
                                    if (gamer == null)
                                    {
                                        // Shows sign-in only when the guide is not already open
                                        // and no storage selection is pending.
                                        if (!Guide.IsVisible && BeginShowStorageDeviceSelectorActive != storageDeviceState.IS_CONNECTING)
                                            Guide.ShowSignIn(1, false);
                                    }
                                    else
                                    {
                                        // opdate device
                                        if (_dev == null || !_dev.IsConnected)
                                        {
                                            // With no device or a disconnected one, only the
                                            // selector is opened and nothing is saved for this
                                            // win; a later win can save once a device is
                                            // connected.
                                            if (!Guide.IsVisible && BeginShowStorageDeviceSelectorActive != storageDeviceState.IS_CONNECTING)
                                            {
                                                StorageDevice.BeginShowSelector(StorageDeviceSelectorCallback, null);
                                                // The pending flag stops a second selector, or a
                                                // sign-in prompt, from being opened before this
                                                // request finishes.
                                                BeginShowStorageDeviceSelectorActive = storageDeviceState.IS_CONNECTING;
                                            }
                                        }
                                        else
                                        {
                                            if (_dev != null && _dev.IsConnected)
                                            {
                                                // DrawLoadsingText is called before the save, and
                                                // the save runs within this Update call.
                                                DrawLoadsingText();

                                                SampleGameSave sampleGameSave = new SampleGameSave();
                                                // Stores the already raised level number, so the
                                                // save names the next level to play; after the last
                                                // level it stores 0.
                                                sampleGameSave.Level = GV.pictureCollName;

                                                // The profile name comes from the shared
                                                // MenuAbstract.gamer that was read just above.
                                                sampleGameSave.SaveGame(_dev, MenuAbstract.gamer.Gamertag);

                                            }


                                        }
                                    }
                                }

                                // This is reached for every win, including the wrap to the
                                // credits, so Load runs even when this menu has just been made
                                // inactive.
                                GV.startLabel = true;
                                Load(graphics, ref im);
                                break;
                            }
                    }

                }
            }
            else
            {
                // This runs on every Update while active is false.
                goActiveAndVisual();
            }
        }


        // Draw
        public override void Draw(GraphicsDeviceManager graphics, SpriteBatch spriteBatch)
        {
            if (active)
            {
                // Rendering starts from the default viewport no matter what the last frame left
                // set.
                spriteBatch.GraphicsDevice.Viewport = GV.defaultVP;
                spriteBatch.GraphicsDevice.Clear(Color.White);

                // The level is rendered before the label so that the label and its text sit on top
                // of it.
                levelComponents.Render(spriteBatch);

                // Show box
                spriteBatch.GraphicsDevice.Viewport = GV.defaultVP;
                // The label is only drawn while the level has just started or restarted and Up has
                // not yet dismissed it.
                if (GV.startLabel)
                {
                    spriteBatch.Begin(SpriteSortMode.Deferred, BlendState.AlphaBlend);
                    // Placed at (250,350) plus randomPos, rotated 0.3 radians about the texture
                    // point (128,168), and scaled by 2. For example, randomPos (100,50) puts that
                    // point at (350,400).
                    spriteBatch.Draw(GT.label, new Vector2(250, 350) + randomPos, null, Color.White,
                        0.3f, new Vector2(128, 168), 2, SpriteEffects.None, 0f);
                    spriteBatch.End();

                    // Text positions are fixed offsets from randomPos alone. For example,
                    // randomPos (100,50) puts the level number at (20,-80). The count runs from 0,
                    // so the first level reads "0/42".
                    TextWriter.AddText("Level Nr: " + GV.pictureCollName.ToString() + "/42", new Vector2(-80, -130) + randomPos, Color.Green);
                    TextWriter.AddText(firstText, new Vector2(-130, -40) + randomPos, Color.Black);
                    TextWriter.AddText(secondText, new Vector2(-145, 10) + randomPos, Color.Black);
                    TextWriter.AddText(thirdText, new Vector2(-160, 60) + randomPos, Color.Black);
                    // "Press A" appears at the same time Up starts to dismiss the label.
                    if (GV.TotalGameTime > timePress)
                        TextWriter.AddText("Press A", new Vector2(60, 160) + randomPos, Color.Red);
                }


                // Flushes the text queued above and any other queued text on every drawn frame,
                // even when the label is hidden.
                TextWriter.DrawText(spriteBatch);


            }
        }


    }
}
