/*
 * Drives one player: input, movement, terrain reaction, shooting and animation. Pressed turns the
 * frame's input into horizontal speed, jump and fly thrust, crouch and shot requests, and adds
 * them to dir. UpdateMoveAndCollision then adds gravity and push, moves, resolves against
 * BrickControl, and sets the state from the bricks touched. It then fires bullets, updates the
 * animation and camera, and zeroes dir. So Pressed must run before each UpdateMoveAndCollision.
 * Energy lives in the shared GV.p_energy, indexed by playerNr.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Robot_Platformer.Helpers;
using Robot_Platformer.Level.Sprites.BrickControls;
using Robot_Platformer.Level.Sprites.ParticleControls;
using Robot_Platformer.Level.Sprites.BulletControls;



namespace Robot_Platformer.Level.Sprites.Players
{
    public class PlayerControl
    {
        /// <summary>
        /// speedCrawl is also the cutoff below which horizontal speed and push snap to zero.
        /// </summary>
        const float speedCrawl = 0.1f;
        const float speedRun = 0.3f;
        PlayerIndex pi;
        int playerNr;
        /// <summary>
        /// dir is rebuilt every frame. push is an external impulse that decays over several
        /// updates.
        /// </summary>
        Vector2 pos, dir, push = Vector2.Zero;
        /// <summary>
        /// col always holds one of colUp (standing) or colDown (crouched).
        /// </summary>
        Rectangle col, colUp, colDown;
        /// <summary>
        /// upJump and upFly are budgets refilled only on ground (type UP) or a strong air brick;
        /// jump spends 5.54 per frame, so 100 lasts about 19 frames, and flying spends 4.15, so 150
        /// lasts about 37.
        /// </summary>
        bool left = false, right = false; float upJump, upJumpMax = 100; float upFly, upFlyMax = 150;
        AnimationControl ani;
        Camera camera;
        bool isRunFrame = false, crawlAttemp = false, crawling = false, standUpAttemp = false;
        bool shooting = false, shootPressed = false, oneShot = true;
        bool isLightning = false;

        bool enemyKilled = false;
        bool pickedUpEnergy;

        /// <summary>
        /// Position bounds passed to BrickColRects, one set for each box. They are set in the
        /// constructor from GV.LevelSize.
        /// </summary>
        int LEFT, RIGHT, UP, DOWN, CRAWL_LEFT, CRAWL_RIGHT, CRAWL_UP, CRAWL_DOWN;

        /// <summary>
        /// flyBool marks that up was held this frame. airAgain holds the previous frame's airUp, so
        /// a relaunch from an air brick does not rewind the jump animation.
        /// </summary>
        bool flyBool = false, airUp = false, airAgain = false;
        int playerState = (int)states.STAND;
        /// <summary>
        /// These flags make the get-down and get-up animations restart once on entering a crouch or
        /// a stand, not on every frame.
        /// </summary>
        bool firstTimeDown = true, firstTimeUp = true;
        /// <summary>
        /// Unlike dir, horizontal speed carries between frames, so acceleration and braking build
        /// up.
        /// </summary>
        float playerXSpeed = 0;
        float p_shootPower, p_jumpPower;
        float p_pushJump = -1.5f;
        /// <summary>
        /// Time, on the GV.TotalGameTime scale, before which touching ground does not refill
        /// upJump. Set 300 ahead when a jump starts.
        /// </summary>
        float up_delay;
        bool upPresed = false;



        // ==============================================
        // PROPERTIES
        // ==============================================

        public Vector2 Pos
        {
            get
            {
                return pos;
            }
            set
            {
                pos = value;
            }
        }

        public Vector2 Dir
        {
            get
            {
                return dir;
            }
            set
            {
                dir = value;
            }
        }

        public Rectangle Col
        {
            get
            {
                return col;
            }
            set
            {
                col = value;
            }
        }

        public bool EnemyKilled
        {
            get
            {
                return enemyKilled;
            }
            set
            {
                enemyKilled = value;
            }
        }

        public Vector2 CameraPos
        {
            get
            {
                return camera.Pos;
            }
        }

        public bool PickedUpEnergy
        {
            get
            {
                return pickedUpEnergy;
            }
            set
            {
                pickedUpEnergy = value;
            }
        }
        public float P_shootPower
        {
            get
            {
                return p_shootPower;
            }
            set
            {
                p_shootPower = value;
            }
        }
        public float P_jumpPower
        {
            get
            {
                return p_jumpPower;
            }
            set
            {
                p_jumpPower = value;
            }
        }

        public float P_pushJump
        {
            get
            {
                return p_pushJump;
            }
            set
            {
                p_pushJump = value;
            }
        }

        public PlayerIndex Pi
        {
            get
            {
                return pi;
            }
            set
            {
                pi = value;
            }
        }

        public int PlayerNr
        {
            get
            {
                return playerNr;
            }
            set
            {
                playerNr = value;
            }
        }
        // ==============================================
        // PUBLIC
        // ==============================================
        public PlayerControl(PlayerIndex pi, int playerNr, Vector2 pos)
        {
            this.pi = pi;
            this.playerNr = playerNr;
            this.pos = pos;
            dir = Vector2.Zero;
            // Standing box: 28 wide, from y -60 to 53 relative to pos. The crouch box is wider and
            // lower: 54 wide, from -5 to 48.
            colUp = new Rectangle(-14, -60, 28, 113);
            colDown = new Rectangle(-27, -5, 54, 53);
            col = colUp;
            upJump = upJumpMax; upFly = upFlyMax;

            LEFT = -14; RIGHT = GV.LevelSize + 14; UP = -47; DOWN = GV.LevelSize + 60;
            CRAWL_LEFT = -27; CRAWL_RIGHT = GV.LevelSize + 27; CRAWL_UP = -48; CRAWL_DOWN = GV.LevelSize + 45;
            ani = new AnimationControl();

            camera = new Camera(pos);

            p_shootPower = 30;
            p_jumpPower = 50;
            pickedUpEnergy = false;
            up_delay = GV.TotalGameTime;

            Load();
        }
        /// <summary>
        /// The new push replaces any current one; it is not added to it. The UpdateMoveAndCollision
        /// step then applies and decays it.
        /// </summary>
        public void PushHead(Vector2 val, bool happyFace)
        {
            ani.hitHead();
            push = val;
        }
        /// <summary>
        /// Loads the graphics and sounds
        /// </summary>
        public void Load()
        {
            ani.Load();
        }
        /// <summary>
        /// Sets the direction of the player
        /// </summary>
        /// <param name="left"></param>
        /// <param name="right"></param>
        /// <param name="up"></param>
        /// <param name="down"></param>
        public void Pressed(bool left, bool right, bool up, bool down, bool shoot)
        {
            // Input is ignored while dead or during lightning, so speed and flags keep their last
            // values.
            if (!isLightning && playerState != (int)states.DEAD)
            {
                this.left = left; this.right = right; upPresed = up;
                float player_speed_A = 0.020f;
                float player_speed_MAX = speedRun;

                // Crouching halves the top speed to 0.1 and accelerates at a quarter of the rate.
                if (crawlAttemp) { player_speed_A = 0.005f; player_speed_MAX = speedCrawl; }
                if (left) playerXSpeed -= player_speed_A;
                if (right) playerXSpeed += player_speed_A;
                // With neither key held, speed brakes by the acceleration each frame and snaps to
                // zero below 0.1. From 0.3 that takes about ten frames; a crawl speed is always
                // below 0.1 and stops at once.
                if (!(right || left))
                {
                    if (playerXSpeed > 0) playerXSpeed -= player_speed_A;
                    else if (playerXSpeed < 0) playerXSpeed += player_speed_A;

                    if (playerXSpeed < speedCrawl && playerXSpeed > -speedCrawl)
                        playerXSpeed = 0;
                }

                if (playerXSpeed > player_speed_MAX)
                    playerXSpeed = player_speed_MAX;
                else if (playerXSpeed < -player_speed_MAX)
                    playerXSpeed = -player_speed_MAX;
               

                // Adds to the dir that UpdateMoveAndCollision moves by and then zeroes, so this is
                // this frame's velocity only.
                dir.X += playerXSpeed;

                if (up)
                {
                    flyBool = true;
                    // enemyKilled is consumed here when up is pressed outside a crouch. The state
                    // becomes JUMP with an empty jump budget, so the jump branch below changes it
                    // to FLY (once the get-down and get-up animations have ended) without a ground
                    // jump.
                    if (enemyKilled)
                    {
                        if (playerState != (int)states.CRAWL)
                        {
                            enemyKilled = false;
                            upJump = 0;
                         
                            // TimeFrame 60 is the resting value for the fly animation. Thrust
                            // drops it to 1 and then raises it as long as up is held.
                            ani.Fly_legs.TimeFrame = ani.Fly_torso.TimeFrame = 60;
                            ani.Fly_torso.SetFrame(0); ani.Fly_legs.SetFrame(0);
                            playerState = (int)states.JUMP;
                            ani.Jump_legs.SetFrame(0);
                            ani.Jump_torso.SetFrame(0);

                        }
                    }
                    if (playerState == (int)states.FLY)
                    {
                        if (!shooting)
                        {
                            // Each thrust frame lifts 0.25 and spends 4.15 of upFly. A full 150
                            // gives about 37 frames, and the frame time rises to about 1 + 37 ×
                            // 0.5188 ≈ 20.
                            if (upFly > 0)
                            {
                                dir.Y -= 0.25f;
                                upFly -= 4.15f;

                                if (ani.Fly_torso.TimeFrame == 60)
                                {
                                    ani.Fly_torso.TimeFrame = 1;
                                    ani.Fly_legs.TimeFrame = 1;
                                }
                                ani.Fly_torso.TimeFrame += 0.5188f;
                                ani.Fly_legs.TimeFrame += 0.5188f;
                            }
                            else
                            {
                                // With the fly budget spent, holding up does nothing more and the
                                // fly animation goes back to its resting value.
                                upJump = 0;
                                ani.Fly_legs.TimeFrame = 60;
                                ani.Fly_torso.TimeFrame = 60;
                            }
                        }

                    }
                    else if (playerState != (int) states.CRAWL && ani.GetDown.EndLoop && ani.GetUp.EndLoop)
                    {
                        if (upJump > 0)
                        {
                            // Exact equality is reliable because upJump is only ever set to
                            // upJumpMax, set to 0 or lowered, so it equals upJumpMax only on a
                            // jump's first frame. That frame sets the refill delay and JUMP, and
                            // rewinds the jump animation unless the player was on an air brick
                            // last frame.
                            if (upJump == upJumpMax)
                            {
                                up_delay = GV.TotalGameTime + 300f;
                                playerState = (int)states.JUMP;
                                if (!airAgain)
                                {
                                    ani.Jump_legs.SetFrame(0);
                                    ani.Jump_torso.SetFrame(0);
                                }
                            }
                            // Lift 0.85 against the 0.333 gravity added in the update, a net rise
                            // of about 0.52 per frame.
                            dir.Y -= 0.85f;
                            upJump -= 5.54f;
                        }
                        else if (playerState == (int)states.JUMP)
                        {
                            playerState = (int)states.FLY;
                            upJump = 0;
                            ani.Fly_torso.TimeFrame = ani.Fly_legs.TimeFrame = 60;
                            ani.Fly_torso.SetFrame(0); ani.Fly_legs.SetFrame(0);
                        }
                    }
                }
                else if (playerState == (int)states.JUMP)
                {
                    playerState = (int)states.FLY;
                    upJump = 0;

                    ani.Fly_torso.TimeFrame = ani.Fly_legs.TimeFrame = 60;
                    ani.Fly_torso.SetFrame(0); ani.Fly_legs.SetFrame(0);
                }
                else
                {
                    ani.Fly_torso.TimeFrame = ani.Fly_legs.TimeFrame = 60;
                }

                if (down)
                {
                    // A crouch is requested only from run, stand or crawl, and not while shooting.
                    // Letting go of down asks to stand up, and UpdateMoveAndCollision checks
                    // whether there is headroom.
                    if (!shooting && (playerState == (int)states.RUN || playerState == (int)states.STAND || playerState == (int)states.CRAWL))
                        crawlAttemp = true;
                }
                else 
                {
                    if (playerState == (int)states.CRAWL)
                        standUpAttemp = true;
                    crawlAttemp = false;
                }
                if (!(crawling || left || right))
                    ani.Crawl.SetFrame(ani.Crawl.Frame);

                // SHOOTING //
                shootPressed = false;
                if (shoot && playerState != (int)states.CRAWL)
                {
                    shootPressed = true;
                    // A new shot starts only when none is running and no stand-up is pending. It
                    // rewinds the shoot animation and arms oneShot for one bullet.
                    if (!(standUpAttemp || shooting))
                    {
                        oneShot = shooting = true;
                        ani.Shoot_torso.SetFrame(0);
                    }
                }
            }
        }
        public void setOtherPlayerView(Vector2 camPos) {
            // Hands over the position relative to the given camera and the other player's index: 0
            // gives 1, 1 gives 0.
            ani.setOtherPlayerView(pos - camPos, (playerNr+1)%2);
        }
        public void UpdateMoveAndCollision(ref BrickControl brickControl, ref ParticleControl particleControl, ref BulletControl bulletControl)
        {
            // Runs once when energy first drops below zero: a sound, the DEAD state, and 20
            // explosion particles at random points inside the current box.
            if (GV.p_energy[playerNr] < 0 && playerState!=(int)states.DEAD)
            {
                SoundControl.AddSound(soundType.BIG_EXPLOSION);
                playerState = (int)states.DEAD;
                Rectangle rect = GM.RectAddVector(col, pos);

                for (int i = 0; i < 20; i++)
                    particleControl.AddParticle(particleType.EXPLOSION_DEAD, new Vector2(GM.random.Next(rect.Left, rect.Right), GM.random.Next(rect.Top, rect.Bottom)));
            }
            // While dead or during lightning there is no movement or terrain reaction, but the
            // animation and camera below still update.
            if (!isLightning && playerState != (int)states.DEAD)
            {
                // Gravity of 0.333 per frame is added to this frame's input. The total, times
                // 16.6, is the distance moved.
                dir += new Vector2(0, 0.333f) + push;
                pos += dir * 16.6f;
                // Push decays by a factor of 1.163 each update and is cleared below 0.1. An
                // impulse of 1 lasts about 16 updates (1.163^16 ≈ 11).
                push /= 1.163f;
                if (push.Length() < speedCrawl)
                    push = Vector2.Zero;

                /* PLAYER TERRAIN COLLISION START */
                Vector2 calcPos = pos; List<Brick> bricks;

                // The crouch box is used only while crawling with no stand-up pending. A stand-up
                // is tested with the tall box first.
                if (playerState == (int)states.CRAWL && !standUpAttemp)
                {
                    col = colDown; 
                    bricks = brickControl.BrickColRects(GM.RectAddVector(col, pos), ref calcPos, CRAWL_LEFT, CRAWL_RIGHT, CRAWL_UP, CRAWL_DOWN, upPresed);
                }
                else
                {
                    col = colUp;
                    bricks = brickControl.BrickColRects(GM.RectAddVector(col, pos), ref calcPos, LEFT, RIGHT, UP, DOWN, upPresed);
                    // Standing up is tested with the tall box; if it touches brick type LEFT, RIGHT
                    // or DOWN the player stays crouched and collision runs again with the crawl box
                    // from the unmoved position.
                    if (standUpAttemp)
                    {
                        for (int i = 0; i < bricks.Count; i++)
                        {
                            if (bricks[i].Type == (int)brickType.DOWN || bricks[i].Type == (int)brickType.LEFT || bricks[i].Type == (int)brickType.RIGHT)
                            {
                                col = colDown;
                                crawlAttemp = true;
                                crawling = true;
                                calcPos = pos;
                                playerState = (int)states.CRAWL;
                                bricks = brickControl.BrickColRects(GM.RectAddVector(col, pos), ref calcPos, CRAWL_LEFT, CRAWL_RIGHT, CRAWL_UP, CRAWL_DOWN, upPresed);
                                break;
                            }
                        }
                    }
                }
                    // Resolved position is committed before shooting, so a bullet spawns from
                    // where the player ends up.
                    pos = calcPos;

                    /* PLAYER TERRAIN COLLISION END */
                    /* FLYING UP AFTER JUMP START */
                    CheckShooting(ref bulletControl);
                    // Any state but FLY or CRAWL is set to JUMP for now. Touching ground in the
                    // loop below changes it back to RUN or STAND; otherwise the airborne handling
                    // after the loop decides. The jump animation is rewound only when the last
                    // frame was a run frame outside 7–10 and 18–21.
                    if (playerState != (int)states.FLY && playerState != (int)states.CRAWL)
                    {
                        if (isRunFrame && !((ani.Run_torso.Frame >= 7 && ani.Run_torso.Frame <= 21) && (ani.Run_torso.Frame >= 18 || ani.Run_torso.Frame <= 10)))
                        {
                            ani.Jump_torso.SetFrame(0);
                            ani.Jump_legs.SetFrame(0);
                        }
                        playerState = (int)states.JUMP;
                    }
                    /* FLYING UP AFTER JUMP END */
                    /* MAIN FOR */
                    airAgain = airUp;
                    airUp = false;
                    // notOnGround stays true unless a ground (UP) or DOWN brick was touched.
                    // tempTestFromCollision records a wall seen earlier in the list.
                    bool notOnGround = true, tempTestFromCollision = false;
                    for (int i = 0; i < bricks.Count; i++)
                    {
                        switch (bricks[i].Type)
                        {
                            // GROUND
                            case (int)brickType.UP:
                                {
                                    push = Vector2.Zero;
                                    notOnGround = false;
                                    // dir.X is zero only when neither input speed nor push moved
                                    // the player sideways this frame. The player then settles into
                                    // crouch or stand, and starts the matching get-down or get-up
                                    // animation once.
                                    if (dir.X == 0)
                                    {
                                        crawling = false;
                                        if (crawlAttemp)
                                        {
                                            playerState = (int)states.CRAWL;
                                            if (firstTimeDown)
                                            {
                                                ani.GetDown.Frame = 0;
                                                ani.GetDown.EndLoop = false;
                                            }
                                            firstTimeDown = false;
                                            SetNotGetUp();
                                        }
                                        else
                                        {
                                            playerState = (int)states.STAND;
                                            SetNotGetDown();
                                            if (firstTimeUp)
                                            {
                                                ani.GetUp.Frame = 0;
                                                ani.GetUp.EndLoop = false;
                                            }
                                            firstTimeUp = false;
                                        }
                                    }
                                    else if (crawlAttemp)
                                    {
                                        playerState = (int)states.CRAWL;
                                        if (!crawling && firstTimeDown)
                                        {
                                            ani.GetDown.Frame = 0;
                                            ani.GetDown.EndLoop = false;
                                        }
                                        crawling = true;
                                        firstTimeDown = false;
                                        SetNotGetUp();
                                    }
                                    else
                                    {
                                        // Moving out of a crawl plays the get-up animation once.
                                        if (crawling && firstTimeUp)
                                        {
                                            ani.GetUp.Frame = 0;
                                            ani.GetUp.EndLoop = false;
                                        }
                                        firstTimeUp = false;

                                        crawling = false;
                                        SetNotGetDown();

                                        // A wall hit (LEFT or RIGHT) earlier in this brick list
                                        // turns run into stand; order in the list matters, because
                                        // a wall after the ground brick is handled in its own
                                        // case.
                                        if (tempTestFromCollision)
                                            playerState = (int)states.STAND;
                                        else
                                        {
                                            // Landing from flight straight into a run starts the
                                            // run cycle at frame 18, and so does any run that
                                            // follows a non-run frame.
                                            if (playerState == (int)states.FLY)
                                                ani.Run_torso.Frame = ani.Run_legs.Frame = 18;

                                            playerState = (int)states.RUN;
                                        }
                                        if (!isRunFrame)
                                        {
                                            ani.Run_torso.SetFrame(18);
                                            ani.Run_legs.SetFrame(18);
                                        }
                                    }
                                    // The jump budget refills only after the delay set at jump
                                    // start, so the ground under a fresh jump does not top it up.
                                    // The fly budget refills on every ground contact.
                                    if (up_delay < GV.TotalGameTime)
                                        upJump = upJumpMax;
                                    upFly = upFlyMax;
                                    break;
                                }
                            // AIR
                            case (int)brickType.DOWN:
                                {
                                    // A DOWN brick counts as contact but empties the jump budget
                                    // and forces flight, so no jump can start from it.
                                    push = Vector2.Zero;
                                    notOnGround = false;
                                    upJump = 0;
                                    playerState = (int)states.FLY;
                                    ani.Fly_torso.TimeFrame = ani.Fly_legs.TimeFrame = 60;
                                    SetNotGetDown();
                                    break;
                                }
                            case (int)brickType.AIR_UP:
                                {
                                    airUp = true;
                                    // Each frame of contact sets push to (0, -0.01), a small lift.
                                    // Only an effect strength above 0.2 refills both budgets and
                                    // restarts a jump.
                                    push = -new Vector2(0, 0.02f) * 0.5f;
                                    if (bricks[i].EffectAir[0] > 0.2f)
                                    {
                                        upJump = upJumpMax; upFly = upFlyMax;
                                        playerState = (int)states.JUMP;
                                        ani.Fly_torso.TimeFrame = ani.Fly_legs.TimeFrame = 60;
                                    }
                                    break;
                                }
                            // LIGHTNING
                            case (int)brickType.LIGHTNING:
                                {
                                    // Damage is taken on every update of contact: 4 energy for
                                    // lightning and 1 for fire. It clears the pickup flag and adds
                                    // one particle at a random point in the box.
                                    SoundControl.AddSound(soundType.HIT);
                                    GV.p_energy[playerNr] -= 4;
                                    pickedUpEnergy = false;
                                    Rectangle rect = GM.RectAddVector(col, pos);
                                    particleControl.AddParticle(particleType.EXPLOSION_LIGHTNING, new Vector2(GM.random.Next(rect.Left, rect.Right), GM.random.Next(rect.Top, rect.Bottom)));
                                    break;
                                }
                            case (int)brickType.FIRE:
                                {
                                    SoundControl.AddSound(soundType.HIT);
                                    GV.p_energy[playerNr] -= 1;
                                    pickedUpEnergy = false;
                                    Rectangle rect = GM.RectAddVector(col, pos);
                                    particleControl.AddParticle(particleType.EXPLOSION_LIGHTNING, new Vector2(GM.random.Next(rect.Left, rect.Right), GM.random.Next(rect.Top, rect.Bottom)));
                                    break;
                                }
                            case (int)brickType.LEFT:
                                {
                                    // A wall stops push and turns running into standing. Its flag
                                    // lets a ground brick later in the list keep the player
                                    // standing.
                                    push = Vector2.Zero;
                                    if (playerState == (int)states.RUN)
                                        playerState = (int)states.STAND;
                                    tempTestFromCollision = true;
                                    break;
                                }
                            // SOLID GROUND
                            case (int)brickType.RIGHT:
                                {
                                    push = Vector2.Zero;
                                    if (playerState == (int)states.RUN)
                                        playerState = (int)states.STAND;
                                    tempTestFromCollision = true;
                                    break;
                                }
                        }
                    }
                    if (!isLightning)
                    {
                        // With no ground contact, crouch animations are parked and the player
                        // flies. A JUMP state stays JUMP except when the last frame was a run and
                        // up was not held. That case covers running off a ledge, and it starts the
                        // fly animation at frame 7.
                        if (notOnGround)
                        {
                            SetNotGetDown(); SetNotGetUp();
                            crawling = false;
                            if (playerState != (int)states.JUMP)
                                playerState = (int)states.FLY;
                            else if (isRunFrame && !flyBool)
                            {
                                playerState = (int)states.FLY;
                                ani.Fly_legs.SetFrame(7);
                                ani.Fly_torso.SetFrame(7);
                            }
                        }
                        // isRunFrame carries whether this frame ended running into the next
                        // frame's checks. standUpAttemp and flyBool are per-frame requests and are
                        // cleared here.
                        isRunFrame = playerState == (int)states.RUN;
                        standUpAttemp = false;
                        flyBool = false;
                    }
            }
                ani.Update(ref left, ref right, ref playerState,ref shooting);
            
            // Velocity does not carry over, so any Dir set from outside is also lost after this
            // update. Horizontal speed and push keep their own state.
            dir = Vector2.Zero;
            camera.Update(pos, Vector2.Zero);
            ani.SetDrawPos(pos - camera.Pos);
            ani.HeadAni.Update();
        }
        /// <summary>
        /// Parks the get-down animation at frame 3 as ended. That lets the jump check in Pressed
        /// pass and re-arms its restart.
        /// </summary>
        void SetNotGetDown()
        {
            firstTimeDown = true;
            ani.GetDown.Frame = 3;
            ani.GetDown.EndLoop = true;
        }

        void SetNotGetUp()
        {
            firstTimeUp = true;
            ani.GetUp.Frame = 3;
            ani.GetUp.EndLoop = true;
        }

        /// <summary>
        /// Frame 9 is held while shoot stays pressed. Frame 10 fires once, guarded by oneShot, to
        /// the right when the sprite is unflipped (offset 44, -24, speed 0.5) and to the left
        /// otherwise (offset -34, -24). Frame 14 ends the shot.
        /// </summary>
        void CheckShooting(ref BulletControl bulletControl)
        {

            if (shooting)
            {
                // wait for shoot
                if (ani.Shoot_torso.Frame == 9 && shootPressed)
                    ani.Shoot_torso.SetFrame(9);
                // on shoot
                else if (ani.Shoot_torso.Frame == 10 && oneShot)
                {
                    // shoot Right
                    if (ani.Shoot_torso.SpriteEffect == SpriteEffects.None)
                        bulletControl.P_Bullets.Add(new Bullet(pos + new Vector2(44, -24), new Vector2(0.5f, 0),
                            0, Color.Black, 0.12f, p_shootPower, 0));
                    // shoot Left
                    else
                        bulletControl.P_Bullets.Add(new Bullet(pos + new Vector2(-34, -24), new Vector2(-0.5f, 0),
                            0, Color.Black, 0.12f, p_shootPower, 0));

                    
                        oneShot = false;
                }
                // stop shoot animation
                else if (ani.Shoot_torso.Frame == 14)
                    shooting = false;
            }
        }
        /// <summary>
        /// Renders the graphics
        /// </summary>
        /// <param name="spriteBatch"></param>
        public void Render(SpriteBatch spriteBatch)
        {
            // State and shooting are passed so the renderer picks the matching torso and legs
            // animations.
            ani.Render(spriteBatch, ref playerState, ref shooting);
        }
    }
}
