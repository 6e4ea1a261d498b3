/*
 * Runs the level's end conditions: an optional countdown, the exit spiral door, and the switch
 * from RUNNING to WIN or LOOSE. SetEndDoor, and optionally the TimeLimit setter, must be called
 * before Update runs each frame. Update draws outlined status text while GV.startLabel is false.
 * Then, for each player, it places the door relative to that player's camera and checks whether
 * the door has been reached or every player is out of energy. Once either happens it sets a
 * deadline on GV.TotalGameTime, and when that passes it sets EndGame based on whether all players
 * are dead.
 */
namespace Robot_Platformer.Level.Sprites.GameControls
{
    using Microsoft.Xna.Framework;
    using Microsoft.Xna.Framework.Audio;
    using Microsoft.Xna.Framework.Content;
    using Microsoft.Xna.Framework.GamerServices;
    using Microsoft.Xna.Framework.Graphics;
    using Microsoft.Xna.Framework.Input;
    using Robot_Platformer.Helpers.Graphics;
    using Robot_Platformer.Level.Sprites.BrickControls;
    using Robot_Platformer.Level.Sprites.EnemyControls;
    using Robot_Platformer.Level.Sprites.HeartControls;
    using Robot_Platformer.Level.Sprites.Players;
    using Robot_Platformer.Menus;

    using Helpers;

    public class GameControl
    {
        private float timeLimitCopy = -1;
        private float timeLimit = -1;
        /// <summary>
        /// The countdown runs only after TimeLimit has been assigned.
        /// </summary>
        private bool timeControl = false;
        private AnimationPlayer endDoor;
        private Vector2 startPos;
        private Vector2 endPos;
        private Rectangle endColRect;
        /// <summary>
        /// startEndGame latches when the level is decided; endGame is exposed through EndGame.
        /// </summary>
        private bool startEndGame = false;
        private gameStates endGame = gameStates.RUNNING;
        /// <summary>
        /// Delay between the decision and setting endGame; reaching the door sets it to 0, while
        /// running out of energy keeps 3000.
        /// </summary>
        private float timeFrame = 3000;
        private float nextTimeFrameShift = 0;


        //################################################################################################################
        #region public
        //################################################################################################################
        public gameStates EndGame
        {
            get { return this.endGame; }
            set { this.endGame = value; }
        }

        /// <summary>
        /// Assigning a limit also turns on the countdown, which drops by 0.0166 per Update, so a
        /// value of 30 lasts about 1807 calls.
        /// </summary>
        public float TimeLimit
        {
            get { return timeLimit; }
            set
            {
                this.timeControl = true;
                this.timeLimitCopy = this.timeLimit = value;
            }
        }



        #endregion


        public GameControl()
        {

        }

        /// <summary>
        /// Must run before Update or Render, which both use endDoor. The collision rectangle is
        /// moved into world coordinates by the truncated door position, so an offset of (10, 20)
        /// with the door at (500.7, 300) becomes (510, 320).
        /// </summary>
        public void SetEndDoor(Vector2 endPos,Rectangle endColRect)
        {
            this.endPos=endPos;
            this.endColRect = endColRect;
            this.endColRect.X += (int)endPos.X;
            this.endColRect.Y += (int)endPos.Y;
            this.endDoor = new AnimationPlayer(Vector2.Zero, Color.White, 0, Vector2.Zero, 2,
                    SpriteEffects.None, aTex.endDoor, 0, 30, 0, true);
            this.endDoor.Load();
        }

        public void SetStartDoor(Vector2 startPos)
        {
            this.startPos = startPos;
        }


        //##################################################################################################################################
        #region Update
        //##################################################################################################################################
        public void Update(ref PlayerControl[] player,ref BrickControl brickControl,ref EnemyControl enemyControl)
        {
            //TimeLimit
            if (!GV.startLabel)
            {
                if (this.timeControl)
                {
                    // The countdown drops by a fixed 0.0166 per call rather than by measured
                    // elapsed time.
                    this.timeLimit -= 0.0166F;

                    if (this.timeLimit < 0) //Time is over
                    {
                        for (int i = 0; i < GV.NrOfPlayers; i++)
                        {
                            // Setting -100 keeps the limit below zero on later calls so the late
                            // message stays, and energy -1 marks every player dead for the checks
                            // below.
                            this.timeLimit = -100;
                            GV.p_energy[i] = -1;
                        }
                    }

                    Vector2 pos = new Vector2(310, -200);

                    if (this.timeLimit > 0)
                    {
                        // The value is truncated, so 12.9 shows as 12; four black copies offset by
                        // 2 pixels give the white text an outline.
                        string txt = "Time left: " + ((int)this.timeLimit).ToString();
                        TextWriter.AddText(txt, pos + new Vector2(0, -2), Color.Black);
                        TextWriter.AddText(txt, pos + new Vector2(0, 2), Color.Black);
                        TextWriter.AddText(txt, pos + new Vector2(2, 0), Color.Black);
                        TextWriter.AddText(txt, pos + new Vector2(-2, 0), Color.Black);
                        TextWriter.AddText(txt, pos, Color.White);
                    }
                    else //Time is over, Player is loose
                    {
                        string txt = "Tooooo late !!!";
                        TextWriter.AddText(txt, pos + new Vector2(0, -2), Color.Black);
                        TextWriter.AddText(txt, pos + new Vector2(0, 2), Color.Black);
                        TextWriter.AddText(txt, pos + new Vector2(2, 0), Color.Black);
                        TextWriter.AddText(txt, pos + new Vector2(-2, 0), Color.Black);
                        TextWriter.AddText(txt, pos, Color.Red);
                    }
                }

                //Short circuit all enemyes
                Vector2 pos2 = new Vector2(260, 370);
                // In kill-all mode, the exit prompt and door spin wait until the EWalk list is
                // empty; until then the number of remaining enemies is shown.
                if (GV.killAllEnemy)
                {
                    if (enemyControl.EWalk.Count != 0)
                    {
                        string txt2 = "Short circuit enemyes: " + enemyControl.EWalk.Count.ToString();
                        TextWriter.AddText(txt2, pos2 + new Vector2(0, 2), Color.Black);
                        TextWriter.AddText(txt2, pos2 + new Vector2(0, -2), Color.Black);
                        TextWriter.AddText(txt2, pos2 + new Vector2(2, 0), Color.Black);
                        TextWriter.AddText(txt2, pos2 + new Vector2(-2, 0), Color.Black);
                        TextWriter.AddText(txt2, pos2, Color.White);
                    }
                    else
                    {
                        endDoor.Rotation += 0.1f;
                        string txt2 = "     Go to exit-spiral";
                        TextWriter.AddText(txt2, pos2 + new Vector2(0, 2), Color.Black);
                        TextWriter.AddText(txt2, pos2 + new Vector2(0, -2), Color.Black);
                        TextWriter.AddText(txt2, pos2 + new Vector2(2, 0), Color.Black);
                        TextWriter.AddText(txt2, pos2 + new Vector2(-2, 0), Color.Black);
                        TextWriter.AddText(txt2, pos2, Color.White);
                    }
                }
                else
                {
                    endDoor.Rotation += 0.1f;
                    string txt2 = "     Go to exit-spiral";
                    TextWriter.AddText(txt2, pos2 + new Vector2(0, 2), Color.Black);
                    TextWriter.AddText(txt2, pos2 + new Vector2(0, -2), Color.Black);
                    TextWriter.AddText(txt2, pos2 + new Vector2(2, 0), Color.Black);
                    TextWriter.AddText(txt2, pos2 + new Vector2(-2, 0), Color.Black);
                    TextWriter.AddText(txt2, pos2, Color.White);
                }

            }

            for (int i = 0; i < GV.NrOfPlayers; i++)
            {
                // The door's screen position is computed separately for each player from that
                // player's camera.
                this.endDoor.DrawPos[i] = this.endPos - player[i].CameraPos;

                if (this.startEndGame == false)
                {
                    // Reaching the door ends the level at once (timeFrame 0), but in kill-all mode
                    // only after EWalk is empty.
                    if (endColRect.Intersects(GM.RectAddVector(player[i].Col, player[i].Pos)))
                    {
                        if (GV.killAllEnemy)
                        {
                            if (enemyControl.EWalk.Count == 0)
                            {
                                this.startEndGame = true;
                                this.timeFrame = 0;
                            }
                        }
                        else
                        {
                            this.startEndGame = true;
                            this.timeFrame = 0;
                        }
                        
                    }

                    // Running out of energy also ends the level, but keeps the 3000 delay set on
                    // the field.
                    if (GV.NrOfPlayers == 1 && GV.p_energy[0] < 0)
                        this.startEndGame = true;
                    else if (GV.NrOfPlayers == 2 && GV.p_energy[0] < 0 && GV.p_energy[1] < 0)
                        this.startEndGame = true;

                    // The deadline is set once, when the latch first flips; later iterations and
                    // later calls take the else branch.
                    if (this.startEndGame)
                        this.setTimeFrameShift();

                }
                else
                {
                    if (this.nextTimeFrameShift < GV.TotalGameTime)
                    {
                        // The outcome is decided when the deadline passes, not when the latch
                        // flipped: if any player still has energy it is a WIN, even if the other
                        // player died.
                        bool allDead = false;
                        if (GV.NrOfPlayers == 1 && GV.p_energy[0] < 0)
                            allDead = true;
                        else if (GV.NrOfPlayers == 2 && GV.p_energy[0] < 0 && GV.p_energy[1] < 0)
                            allDead = true;

                        if (allDead)
                            this.endGame = gameStates.LOOSE;
                        else
                            this.endGame = gameStates.WIN;
                    }
                }
                
            }
        
        }
        #endregion


        private void setTimeFrameShift()
        {
            this.nextTimeFrameShift = GV.TotalGameTime + this.timeFrame;
        }

        public void Render(SpriteBatch spriteBatch)
        {
            // Draws the door at the DrawPos values set in Update.
            endDoor.Render(spriteBatch);
        }
    }
}
