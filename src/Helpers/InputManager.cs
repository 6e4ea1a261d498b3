/*
 * Polls four gamepads and answers two kinds of questions. Gameplay queries take a PlayerIndex and
 * report inputs that are held now. Menu queries for mainPlayer report only the frame a press
 * starts, by comparing the previous and current state. Update must run once per frame before any
 * query, because it moves the current state into the previous one, and a second call in the same
 * frame would erase those edges. StartPressed(true) binds both players to the pad that pressed
 * Start, after which StartPressSecond can claim a different pad as second.
 */
using System;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;

namespace Robot_Platformer.Helpers
{
    public class InputManager
    {
        public gamePad GamePad;

        public PlayerIndex mainPlayer = PlayerIndex.One;
        public PlayerIndex secondPlayer = PlayerIndex.Two;

        public InputManager()
        {
            // gamePad is a struct held in a field, so Initialize and Update change this field in
            // place. The arrays must exist before the first Update or getState.
            this.GamePad = new gamePad();
            this.GamePad.Initialize();
        }
        public void Update()
        {
            this.GamePad.Update();
        }
        public bool LeftPressed(PlayerIndex playerNr)
        {
            // This is a held test: a stick pushed past 0.75 to the left counts the same as the
            // DPad.
            return GamePad.getState(playerNr).DPad.Left == ButtonState.Pressed || GamePad.getState(playerNr).ThumbSticks.Left.X < -0.75;
        }
        public bool RightPressed(PlayerIndex playerNr)
        {
            return GamePad.getState(playerNr).DPad.Right == ButtonState.Pressed || GamePad.getState(playerNr).ThumbSticks.Left.X > 0.75;
        }
        public bool UpPressed(PlayerIndex playerNr)
        {
            // Gameplay "up" is the X or A face button, not the stick.
            return GamePad.getState(playerNr).Buttons.X == ButtonState.Pressed || GamePad.getState(playerNr).Buttons.A == ButtonState.Pressed;
        }
        public bool DownPressed(PlayerIndex playerNr)
        {
            return GamePad.getState(playerNr).Buttons.Y == ButtonState.Pressed || GamePad.getState(playerNr).Buttons.B == ButtonState.Pressed;
        }
        public bool SpacePressed(PlayerIndex playerNr)
        {
            // Trigger values run from 0 to 1, and either trigger past 0.75 counts.
            return (0.75f< Math.Max(GamePad.getState(playerNr).Triggers.Right , GamePad.getState(playerNr).Triggers.Left));
        }
        public bool BackPressed()
        {
            // True only on the frame B goes from released to pressed, so holding B fires once.
            return (GamePad.getPrevState(this.mainPlayer).Buttons.B == ButtonState.Released) &&
                (GamePad.getState(this.mainPlayer).Buttons.B == ButtonState.Pressed);

        }
        public bool ChoosePressed()
        {
            return (GamePad.getPrevState(this.mainPlayer).Buttons.A == ButtonState.Released) &&
                (GamePad.getState(this.mainPlayer).Buttons.A == ButtonState.Pressed);
        }
        public bool DownPressed()
        {
            // The DPad half is edge-triggered like BackPressed. The stick half compares the
            // previous and current Y against -0.75.
            return (GamePad.getPrevState(this.mainPlayer).DPad.Down == ButtonState.Released && GamePad.getState(this.mainPlayer).DPad.Down == ButtonState.Pressed) ||
                (GamePad.getPrevState(this.mainPlayer).ThumbSticks.Left.Y < -0.75f && GamePad.getState(this.mainPlayer).ThumbSticks.Left.Y > -0.75f);
        }
        public bool UpPressed()
        {
            return (GamePad.getPrevState(this.mainPlayer).DPad.Up == ButtonState.Released && GamePad.getState(this.mainPlayer).DPad.Up == ButtonState.Pressed) ||
                (GamePad.getPrevState(this.mainPlayer).ThumbSticks.Left.Y > 0.75f && GamePad.getState(this.mainPlayer).ThumbSticks.Left.Y < 0.75f);
        }
        public bool LeftPressed()
        {
            // The stick half fires on the frame X crosses below -0.75. For example, X going from
            // -0.5 to -0.8 fires once and then stays quiet while held.
            return (GamePad.getPrevState(this.mainPlayer).DPad.Left == ButtonState.Released && GamePad.getState(this.mainPlayer).DPad.Left == ButtonState.Pressed) ||
                (GamePad.getPrevState(this.mainPlayer).ThumbSticks.Left.X > -0.75f && GamePad.getState(this.mainPlayer).ThumbSticks.Left.X < -0.75f);
        }
        public bool RightPressed()
        {
            return (GamePad.getPrevState(this.mainPlayer).DPad.Right == ButtonState.Released && GamePad.getState(this.mainPlayer).DPad.Right == ButtonState.Pressed) ||
                (GamePad.getPrevState(this.mainPlayer).ThumbSticks.Left.X < 0.75f && GamePad.getState(this.mainPlayer).ThumbSticks.Left.X > 0.75f);
        }

        public bool StartPressed(bool registrePlayer)
        {
            // Pads are scanned from One to Four and the first with Start held wins. This is a held
            // test, not an edge test.
            for (PlayerIndex index = PlayerIndex.One; index <= PlayerIndex.Four; index++)
            {
                if (this.GamePad.getState(index).Buttons.Start == ButtonState.Pressed)
                {
                    if(registrePlayer)
                    {
                        this.mainPlayer = index;
                        this.secondPlayer = index;
                    }
                    return true;
                }
            }
            return false;

        }
        public bool SecondPlayerController()
        {
           // Stays false until StartPressSecond assigns a pad other than the main one, since
           // StartPressed(true) sets both to the same pad.
           return !(this.mainPlayer == this.secondPlayer);
        }
        public void StartPressSecond()
        {
            for (PlayerIndex index = PlayerIndex.One; index <= PlayerIndex.Four; index++)
            {
                // The main pad is skipped. If several other pads hold Start, later indices
                // overwrite earlier ones, so the highest index ends up as second player.
                if ((this.GamePad.getState(index).Buttons.Start == ButtonState.Pressed) &&
                    index != mainPlayer && this.secondPlayer != index)
                     this.secondPlayer = index;
            }
        }
        public struct gamePad
        {
            ////////////////////current state for all four players
            private GamePadState[] currentState;
            /// the state befor
            private GamePadState[] prevState;
            private bool[] isActive;


            private bool[] isConnected;

            public void Initialize()
            {
                currentState = new GamePadState[4];
                prevState = new GamePadState[4];
                isActive = new bool[4];
                isConnected = new bool[4];

                for (int i = 0; i < 4; i++)
                {
                 
                    isActive[i] = false;

                    isConnected[i] = false;
                }
            }
            public GamePadState getState(PlayerIndex index)
            {
                return currentState[(int)index];
            }
            public GamePadState getPrevState(PlayerIndex index)
            {
                return prevState[(int)index];
            }
            public void Update()
            {
                for (int i = 0; i < 4; i++)
                {
                    // The previous state must be copied before polling, because every edge test
                    // compares these two arrays.
                    this.prevState[i] = this.currentState[i];
                    this.currentState[i] = Microsoft.Xna.Framework.Input.GamePad.GetState((PlayerIndex)i);


                }

            }
        }
    }
}
