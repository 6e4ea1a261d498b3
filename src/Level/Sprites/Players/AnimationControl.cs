/*
 * Draws the player robot from separate leg, torso, transition and head animations, choosing which
 * ones advance and render from an integer player state. The constructor builds every animation and
 * Load loads them. Each frame, Update flips them to face the pressed direction, works out the
 * head's offset and advances only the current state's animations, and Render draws the same
 * selection. SetDrawPos and setOtherPlayerView copy a position into one player slot of every body
 * animation and place the head using the offset Update last stored in headLocal. The get-up and
 * get-down animations sit between standing or running and crawling: while one is unfinished, it
 * replaces that state's own loop.
 */
using Robot_Platformer.Helpers;
using Microsoft.Xna.Framework;
using Robot_Platformer.Helpers.Graphics;
using Microsoft.Xna.Framework.Graphics;

namespace Robot_Platformer.Level.Sprites.Players
{
    class AnimationControl
    {
        /// <summary>
        /// Standing, running, jumping and flying have separate legs and torso, so a shooting torso
        /// can stand in for the torso while the legs keep playing.
        /// </summary>
        AnimationPlayerPlayer run_legs;
        AnimationPlayerPlayer stand_legs;
        AnimationPlayerPlayer jump_legs;
        AnimationPlayerPlayer fly_legs;

        AnimationPlayerPlayer run_torso;
        AnimationPlayerPlayer stand_torso;
        AnimationPlayerPlayer jump_torso;
        AnimationPlayerPlayer fly_torso;

        /// <summary>
        /// Transitions out of and into crawling; while EndLoop is false on one of them, it is
        /// advanced and drawn instead of the stand, run or crawl loop.
        /// </summary>
        AnimationPlayerPlayer getUp;
        AnimationPlayerPlayer getDown;

        AnimationPlayerPlayer shoot_torso;
        /// <summary>
        /// Crawling uses a single animation for the whole body, with no separate torso.
        /// </summary>
        AnimationPlayerPlayer crawl;

        /// <summary>
        /// The head is a separate animation, placed from the body position plus headLocal.
        /// </summary>
        HeadAni headAni;

        public AnimationPlayerPlayer Run_legs
        {
            get { return run_legs; }
            set { run_legs = value; }
        }

        public AnimationPlayerPlayer Stand_legs
        {
            get { return stand_legs; }
            set { stand_legs = value; }
        }

        public AnimationPlayerPlayer Jump_legs
        {
            get { return jump_legs; }
            set { jump_legs = value; }
        }

        public AnimationPlayerPlayer Fly_legs
        {
            get { return fly_legs; }
            set { fly_legs = value; }
        }

        public AnimationPlayerPlayer Run_torso
        {
            get { return run_torso; }
            set { run_torso = value; }
        }

        public AnimationPlayerPlayer Stand_torso
        {
            get { return stand_torso; }
            set { stand_torso = value; }
        }

        public AnimationPlayerPlayer Jump_torso
        {
            get { return jump_torso; }
            set { jump_torso = value; }
        }

        public AnimationPlayerPlayer Fly_torso
        {
            get { return fly_torso; }
            set { fly_torso = value; }
        }

        public AnimationPlayerPlayer Shoot_torso
        {
            get { return shoot_torso; }
            set { shoot_torso = value; }
        }

        public AnimationPlayerPlayer Crawl
        {
            get { return crawl; }
            set { crawl = value; }
        }

        public AnimationPlayerPlayer GetDown
        {
            get { return getDown; }
            set { getDown = value; }
        }

        public AnimationPlayerPlayer GetUp
        {
            get { return getUp; }
            set { getUp = value; }
        }

        public HeadAni HeadAni
        {
            get { return headAni; }
            set { headAni = value; }
        }

        /// <summary>
        /// Offset of the head from its standing spot. Update rewrites it from the state and the
        /// transition frame, and SetDrawPos and setOtherPlayerView add it when placing the head.
        /// </summary>
        Vector2 headLocal = Vector2.Zero;

        /// <summary>
        /// A value set here lasts only until the next Update. Update overwrites headLocal in every
        /// branch except when a transition's Frame is outside 0 to 2.
        /// </summary>
        public Vector2 HeadLocal
        {
            set { headLocal = value; }
        }

        public AnimationControl()
        {
            Color color = Color.White;
            // Every animation starts at the screen size minus 128 by 128, halved, which centres a
            // 128-pixel square; an 800 by 600 screen gives (336, 236). Run and stand differ only
            // in texture and one argument, 30 against 60.
            run_legs = new AnimationPlayerPlayer((GV.ScreenSize - new Vector2(128, 128)) / 2, color, 0f, Vector2.Zero, 1f, SpriteEffects.None, aTex.run_legs, 0, 30, 0, true, 23);
            run_torso = new AnimationPlayerPlayer((GV.ScreenSize - new Vector2(128, 128)) / 2, color, 0f, Vector2.Zero, 1f, SpriteEffects.None, aTex.run_torso, 0, 30, 0, true, 23);
            stand_legs = new AnimationPlayerPlayer((GV.ScreenSize - new Vector2(128, 128)) / 2, color, 0f, Vector2.Zero, 1f, SpriteEffects.None, aTex.stand_legs, 0, 60, 0, true, 23);
            stand_torso = new AnimationPlayerPlayer((GV.ScreenSize - new Vector2(128, 128)) / 2, color, 0f, Vector2.Zero, 1f, SpriteEffects.None, aTex.stand_torso, 0, 60, 0, true, 23);
            jump_legs = new AnimationPlayerPlayer((GV.ScreenSize - new Vector2(128, 128)) / 2, color, 0f, Vector2.Zero, 1f, SpriteEffects.None, aTex.jump_legs, 0, 60, 6, true, 12);
            jump_torso = new AnimationPlayerPlayer((GV.ScreenSize - new Vector2(128, 128)) / 2, color, 0f, Vector2.Zero, 1f, SpriteEffects.None, aTex.jump_torso, 0, 60, 6, true, 12);
            fly_legs = new AnimationPlayerPlayer((GV.ScreenSize - new Vector2(128, 128)) / 2, color, 0f, Vector2.Zero, 1f, SpriteEffects.None, aTex.fly_legs, 0, 30, 7, true, 20);
            fly_torso = new AnimationPlayerPlayer((GV.ScreenSize - new Vector2(128, 128)) / 2, color, 0f, Vector2.Zero, 1f, SpriteEffects.None, aTex.fly_torso, 0, 30, 7, true, 20);
            shoot_torso = new AnimationPlayerPlayer((GV.ScreenSize - new Vector2(128, 128)) / 2, color, 0f, Vector2.Zero, 1f, SpriteEffects.None, aTex.shoot_torso, 0, 60, 0, true, 15);
            crawl = new AnimationPlayerPlayer((GV.ScreenSize - new Vector2(128, 128)) / 2, color, 0f, Vector2.Zero, 1f, SpriteEffects.None, aTex.crawl, 0, 30, 2, true, 12);
            headAni = new HeadAni((GV.ScreenSize - new Vector2(128, 128)) / 2, new Vector2(31, 35), color, aTex.aniPlayHead);
            getUp = new AnimationPlayerPlayer((GV.ScreenSize - new Vector2(128, 128)) / 2, color, 0f, Vector2.Zero, 1f, SpriteEffects.None, aTex.getUp, 0, 50, 0,false,3);
            getDown = new AnimationPlayerPlayer((GV.ScreenSize - new Vector2(128, 128)) / 2, color, 0f, Vector2.Zero, 1f, SpriteEffects.None, aTex.getDown, 0, 50, 0, false,3);

            // Both transitions start at frame 2 with EndLoop set, so they count as finished. Until
            // something clears EndLoop, standing, running and crawling show their loops directly
            // and the head goes straight to its settled offset.
            getUp.Frame = 2;
            getDown.Frame = 2;
            getUp.EndLoop = true;
            getDown.EndLoop = true;
        }

        public void SetDrawPos(Vector2 currentPos)
        {
            // Only the slot for GV.currentPlayer is written, so other slots keep what
            // setOtherPlayerView last put there. The head sits 43 pixels above the body plus
            // headLocal; facing right after getting down, headLocal (28, 51) puts it at currentPos
            // plus (28, 8).
            getUp.DrawPos[GV.currentPlayer] = getDown.DrawPos[GV.currentPlayer] = run_legs.DrawPos[GV.currentPlayer] = stand_legs.DrawPos[GV.currentPlayer] = jump_legs.DrawPos[GV.currentPlayer] = fly_legs.DrawPos[GV.currentPlayer] = run_torso.DrawPos[GV.currentPlayer] = stand_torso.DrawPos[GV.currentPlayer] = jump_torso.DrawPos[GV.currentPlayer] = fly_torso.DrawPos[GV.currentPlayer] = shoot_torso.DrawPos[GV.currentPlayer] = crawl.DrawPos[GV.currentPlayer] = currentPos;
            headAni.AniPlayHeadPos = headLocal + currentPos +  new Vector2(0,-43);
        }
        /// <summary>
        /// Works like SetDrawPos but fills slot otherPlayerNr. The head offset is this instance's
        /// headLocal, computed from the state passed to the latest Update, not from any state of
        /// the other player.
        /// </summary>
        public void setOtherPlayerView(Vector2 otherPos,int otherPlayerNr) 
        {
            getUp.DrawPos[otherPlayerNr] = getDown.DrawPos[otherPlayerNr] = run_legs.DrawPos[otherPlayerNr] = stand_legs.DrawPos[otherPlayerNr] = jump_legs.DrawPos[otherPlayerNr] = fly_legs.DrawPos[otherPlayerNr] = run_torso.DrawPos[otherPlayerNr] = stand_torso.DrawPos[otherPlayerNr] = jump_torso.DrawPos[otherPlayerNr] = fly_torso.DrawPos[otherPlayerNr] = shoot_torso.DrawPos[otherPlayerNr] = crawl.DrawPos[otherPlayerNr] = otherPos;
            headAni.setOtherHead(headLocal + otherPos + new Vector2(0, -43),otherPlayerNr);
        }
        public void hitHead() { headAni.hitHead(); }

        /// <summary>
        /// Loads all twelve body animations and the head. An animation added as a field needs a
        /// line here too, as well as in the constructor and both position setters.
        /// </summary>
        public void Load()
        {
            run_legs.Load();
            stand_legs.Load();
            jump_legs.Load();
            fly_legs.Load();
            run_torso.Load();
            stand_torso.Load();
            jump_torso.Load();
            fly_torso.Load();
            shoot_torso.Load();
            crawl.Load();
            getUp.Load();
            getDown.Load();
            headAni.Load();
        }

        /// <summary>
        /// The ref arguments are only read here, never written. Facing is set first because the
        /// head offset below reads it back from Fly_legs.
        /// </summary>
        public void Update(ref bool left, ref bool right, ref int playerState, ref bool shooting)
        {

            // Right wins when both are pressed. When neither is pressed, every animation keeps its
            // previous flip, so the robot keeps facing the last direction.
            if (right)
            {
                crawl.SpriteEffect = shoot_torso.SpriteEffect = jump_torso.SpriteEffect = fly_torso.SpriteEffect = stand_torso.SpriteEffect = run_torso.SpriteEffect = jump_legs.SpriteEffect = fly_legs.SpriteEffect = stand_legs.SpriteEffect = run_legs.SpriteEffect = getDown.SpriteEffect = getUp.SpriteEffect = SpriteEffects.None;
                headAni.SpriteEffects = SpriteEffects.None;
            }
            else if (left)
            {
                crawl.SpriteEffect = shoot_torso.SpriteEffect = jump_torso.SpriteEffect = fly_torso.SpriteEffect = stand_torso.SpriteEffect = run_torso.SpriteEffect = jump_legs.SpriteEffect = fly_legs.SpriteEffect = stand_legs.SpriteEffect = run_legs.SpriteEffect = getDown.SpriteEffect = getUp.SpriteEffect = SpriteEffects.FlipHorizontally;
                headAni.SpriteEffects = SpriteEffects.FlipHorizontally;
            }
            // The head offset is chosen before any animation advances, so during a transition it
            // follows the Frame shown before this call's update. Fly_legs stands for the facing of
            // every animation because all are flipped together above; when flipped, the x offset
            // is negated.
            if (playerState == (int)states.CRAWL)
            {
                // Once getting down has finished, the head rests at (28, 51), or at (-28, 51) when
                // facing left.
                if (getDown.EndLoop)
                {
                    if (Fly_legs.SpriteEffect == SpriteEffects.None)
                    {
                        headLocal = new Vector2(28, 51);
                    }
                    else
                    {
                        headLocal = new Vector2(-28, 51);
                    }
                }
                else
                {
                    // While getting down, each frame moves the head a further (5, 10): frame 0
                    // gives (5, 10), frame 1 gives (10, 20) and frame 2 gives (15, 30). A Frame
                    // outside 0 to 2 leaves the previous headLocal in place.
                    switch (getDown.Frame)
                    {
                        case 0:
                            if (Fly_legs.SpriteEffect == SpriteEffects.None)
                            {
                                headLocal = new Vector2(5, 10);
                            }
                            else
                            {
                                headLocal = new Vector2(-5, 10);
                            }
                            break;
                        case 1:
                            if (Fly_legs.SpriteEffect == SpriteEffects.None)
                            {
                                headLocal = new Vector2(10, 20);
                            }
                            else
                            {
                                headLocal = new Vector2(-10, 20);
                            }
                            break;
                        case 2:
                            if (Fly_legs.SpriteEffect == SpriteEffects.None)
                            {
                                headLocal = new Vector2(15, 30);
                            }
                            else
                            {
                                headLocal = new Vector2(-15, 30);
                            }
                            break;
                    }
                }
            }
            else if (playerState == (int)states.STAND || playerState == (int)states.RUN)
            {
                if (getUp.EndLoop)
                {
                    headLocal = Vector2.Zero;
                }
                else
                {
                    // Getting up runs the same steps in reverse, from (15, 30) at frame 0 to (5,
                    // 10) at frame 2, then to zero once EndLoop is set.
                    switch (getUp.Frame)
                    {
                        case 0:
                            if (Fly_legs.SpriteEffect == SpriteEffects.None)
                            {
                                headLocal = new Vector2(15, 30);
                            }
                            else
                            {
                                headLocal = new Vector2(-15, 30);
                            }
                            break;
                        case 1:
                            if (Fly_legs.SpriteEffect == SpriteEffects.None)
                            {
                                headLocal = new Vector2(10, 20);
                            }
                            else
                            {
                                headLocal = new Vector2(-10, 20);
                            }
                            break;
                        case 2:
                            if (Fly_legs.SpriteEffect == SpriteEffects.None)
                            {
                                headLocal = new Vector2(5, 10);
                            }
                            else
                            {
                                headLocal = new Vector2(-5, 10);
                            }
                            break;
                    }
                }
            }
            else
            {
                // Jumping, flying and every other state keep the head at its standing spot.
                headLocal = Vector2.Zero;
            }

            // Only the current state's animations advance, so loops belonging to other states are
            // not advanced while this one plays.
            switch (playerState)
            {
                case (int)states.STAND:
                    // While getUp is unfinished it advances alone and the stand loop is held. RUN
                    // below does the same with getUp, and CRAWL with getDown.
                    if (getUp.EndLoop)
                    {
                        stand_torso.Update();
                        stand_legs.Update();
                    }
                    else
                    {
                        getUp.Update();
                    }
                    break;
                case (int)states.RUN:
                    if (getUp.EndLoop)
                    {
                        run_torso.Update();
                        run_legs.Update();
                    }
                    else
                    {
                        getUp.Update();
                    }
                    break;
                case (int)states.JUMP:
                    jump_torso.Update();
                    jump_legs.Update();
                    break;
                case (int)states.FLY:
                    fly_torso.Update();
                    fly_legs.Update();
                    break;
                case (int)states.CRAWL:
                    if (getDown.EndLoop)
                    {
                        crawl.Update();
                    }
                    else
                    {
                        getDown.Update();
                    }break;
                // LADDER and LIGHTNING advance nothing. DEAD has no case here, so it also
                // advances nothing.
                case (int)states.LADDER:
                    break;
                case (int)states.LIGHTNING:
                    break;
            }


            // The shooting torso advances whenever shooting is true, in every state including
            // LADDER and DEAD, on top of whatever the state advanced.
            if (shooting)
            {
                shoot_torso.Update();
            }

        }

        public void Render(SpriteBatch spriteBatch, ref int playerState, ref bool shooting)
        {
            // Mirrors the switch in Update and draws the animations that were advanced. When
            // shooting, the state's own torso is left out and the shooting torso drawn below takes
            // its place.
            switch (playerState)
            {
                case (int)states.STAND:
                    if (getUp.EndLoop)
                    {
                        stand_legs.Render(spriteBatch);
                        if (!shooting)
                        {
                            stand_torso.Render(spriteBatch);
                        }
                    }
                    else
                    {
                        getUp.Render(spriteBatch);
                    }
                    break;
                case (int)states.RUN:
                    if (getUp.EndLoop)
                    {
                        // Running draws the torso before the legs, the reverse of standing,
                        // jumping and flying, so here the legs are drawn over the torso.
                        if (!shooting)
                        {
                            run_torso.Render(spriteBatch);
                        }
                        run_legs.Render(spriteBatch);
                    }
                    else
                    {
                        getUp.Render(spriteBatch);
                    }
                    break;
                case (int)states.JUMP:
                    jump_legs.Render(spriteBatch);
                    if (!shooting)
                    {
                        jump_torso.Render(spriteBatch);
                    }
                    break;
                case (int)states.FLY:
                    fly_legs.Render(spriteBatch);
                    if (!shooting)
                    {
                        fly_torso.Render(spriteBatch);
                    }
                    break;
                case (int)states.CRAWL:
                    // Crawl and getDown cover the whole body with no torso to leave out, so when
                    // shooting, the shooting torso is still drawn over them below.
                    if (getDown.EndLoop)
                    {
                        crawl.Render(spriteBatch);
                    }
                    else
                    {
                        getDown.Render(spriteBatch);
                    }break;
                // On a ladder nothing is drawn for the body, but the head is still drawn, and so
                // is the shooting torso when shooting, because the check below excludes only
                // LIGHTNING and DEAD.
                case (int)states.LADDER:
                    break;
                case (int)states.LIGHTNING:
                    break;
                case (int)states.DEAD:
                    break;
            }


            // The shooting torso and the head go last so they sit over the body. Both are hidden
            // in the LIGHTNING and DEAD states, though the body switch draws nothing for those
            // states anyway.
            if (playerState != (int)states.LIGHTNING && playerState != (int)states.DEAD)
            {
                if (shooting)
                {
                    shoot_torso.Render(spriteBatch);
                }
                headAni.Render(spriteBatch);
            }
        }
    }
}
