/*
 * Bundles a level's controllers for players, bricks, bullets, enemies, particles, hearts and the
 * start/end game control, and advances them once per frame. Update reads input, moves each player,
 * exchanges camera positions in two-player mode, then updates enemies, bullets, particles, bricks,
 * the game control and hearts in that order, and returns the game control's EndGame state. Render
 * draws the whole scene once per player into that player's viewport. The player array and brick
 * control are set only through their properties, and Update, load and Render all use them.
 * GV.currentPlayer is global state that Update and Render overwrite as they loop.
 */
using Microsoft.Xna.Framework.Graphics;
using Robot_Platformer.Helpers;
using Robot_Platformer.Level.Sprites.Players;
using Robot_Platformer.Level.Sprites.BrickControls;
using Robot_Platformer.Level.Sprites.BulletControls;
using Robot_Platformer.Level.Sprites.EnemyControls;
using Robot_Platformer.Level.Sprites.HeartControls;
using Robot_Platformer.Level.Sprites.ParticleControls;
using Robot_Platformer.Level.Sprites.GameControls;

namespace Robot_Platformer.Level
{
    public class LevelComponents
    {
        /// <summary>
        /// Created in the constructor; Update refreshes it once per frame before any player reads
        /// keys from it.
        /// </summary>
        InputManager inputManager;
        /// <summary>
        /// Indexed by player number; only the first GV.NrOfPlayers entries are used.
        /// </summary>
        PlayerControl[] player;

        /// <summary>
        /// Handles all hearts in the game
        /// </summary>
        HeartControl itemAndGadjet;

        /// <summary>
        /// Handles all the enemies in the game
        /// </summary>
        EnemyControl enemyControl;

        /// <summary>
        /// Handles all particles in the game
        /// </summary>
        ParticleControl particleControl;

        /// <summary>
        /// Handles all bullets in the game
        /// </summary>
        BulletControl bulletControl;

        /// <summary>
        /// Not created by the constructor; it arrives only through the BrickControl property.
        /// </summary>
        BrickControl brickControl;

        /// <summary>
        /// Its EndGame value becomes the return value of Update.
        /// </summary>
        GameControl startEndingControl;

        /// <summary>
        /// Only Player, ItemAndGadjet, EnemyControl, BrickControl and StartEndingControl have
        /// getters; ParticleControl and BulletControl can only be replaced from outside.
        /// </summary>
        public PlayerControl[] Player
        {
            set { player = value; }
            get { return player; }
        }
        public ParticleControl ParticleControl
        {
            set { particleControl = value; }
        }
        public BulletControl BulletControl
        {
            set { bulletControl = value; }
        }
        public HeartControl ItemAndGadjet
        {
            get { return itemAndGadjet; }
            set { itemAndGadjet = value; }
        }
        public EnemyControl EnemyControl
        {
            get { return enemyControl; }
            set { enemyControl = value; }
        }
        public BrickControl BrickControl
        {
            get { return brickControl; }
            set { brickControl = value; }
        }
        public GameControl StartEndingControl
        {
            get { return startEndingControl; }
            set { startEndingControl = value; }
        }
        /// <summary>
        /// Builds every controller except bricks and players, then loads hearts and enemies right
        /// away; load repeats those two loads and also loads each player.
        /// </summary>
        public LevelComponents()
        {
            inputManager = new InputManager();

            bulletControl = new BulletControl();

            particleControl = new ParticleControl();

            enemyControl = new EnemyControl();

            itemAndGadjet = new HeartControl();

            startEndingControl = new GameControl();

            itemAndGadjet.Load();

            enemyControl.Load();
        }

        /// <summary>
        /// The order matters: player movement and collisions run first, so enemies, bullets,
        /// particles and bricks all react to this frame's player positions.
        /// </summary>
        public gameStates Update()
        {
            // Polled once per frame, before the player loop, so every player reads the same input
            // snapshot.
            inputManager.Update();

            for (int i = 0; i < GV.NrOfPlayers; i++)
            {
                // Controllers called below can read GV.currentPlayer to learn which player is
                // being processed.
                GV.currentPlayer = i;
                UpdateKeyboard(GV.currentPlayer);
                // The controllers go in by ref, so the player can replace them as well as change
                // them.
                player[GV.currentPlayer].UpdateMoveAndCollision(ref brickControl, ref particleControl, ref bulletControl);
            }

            // Each player gets the other player's camera position after both have moved this
            // frame.
            if (GV.NrOfPlayers == 2)
            {
                player[0].setOtherPlayerView(player[1].CameraPos);
                player[1].setOtherPlayerView(player[0].CameraPos);
            }

            enemyControl.Update(ref itemAndGadjet, ref particleControl, ref bulletControl, ref player, ref brickControl);

            bulletControl.Update(ref enemyControl, ref particleControl, ref player, ref brickControl);
                     
            particleControl.Update(ref enemyControl, ref player);

            brickControl.Update(ref player, ref particleControl);

            startEndingControl.Update(ref player, ref brickControl, ref enemyControl);

            itemAndGadjet.UpdateEnding(ref player, ref particleControl, ref bulletControl, ref brickControl);
            // The game control updates just before this line, so the state returned reflects this
            // frame.
            return startEndingControl.EndGame;
        }

        /// <summary>
        /// Feeds one player's directional and space input to that player, then tops up energy one
        /// unit per call after an energy pickup.
        /// </summary>
        public void UpdateKeyboard(int playerNr)
        {
            // While the start label is showing, every input is forced to not pressed, so players
            // cannot move.
            if (GV.startLabel)
            {
                player[playerNr].Pressed(false, false, false, false, false);
            }
            else
            {
                player[playerNr].Pressed(inputManager.LeftPressed(player[playerNr].Pi),
                    inputManager.RightPressed(player[playerNr].Pi),
                    inputManager.UpPressed(player[playerNr].Pi),
                    inputManager.DownPressed(player[playerNr].Pi),
                    inputManager.SpacePressed(player[playerNr].Pi));
            }

            // Negative energy blocks the refill. Example: energy 90 with P_maxEnergy 100 takes 10
            // calls to reach 100, and then the pickup flag is cleared.
            if (GV.p_energy[playerNr] >= 0 && player[playerNr].PickedUpEnergy)
            {
                GV.p_energy[playerNr]++;
                if (GV.p_energy[playerNr] >= GV.P_maxEnergy)
                    player[playerNr].PickedUpEnergy = false;
            }
        }

        /// <summary>
        /// Reloads hearts, enemies and the active players; the player array must already be set.
        /// </summary>
        public void load()
        {
            itemAndGadjet.Load();

            enemyControl.Load();

            for (int i = 0; i < GV.NrOfPlayers; i++)
                player[i].Load();
        }

        /// <summary>
        /// One pass per player, each with its own viewport and its own Begin/End pair, so in
        /// two-player mode the whole scene is drawn twice.
        /// </summary>
        public void Render(SpriteBatch spriteBatch)
        {
            for (int j = 0; j < GV.NrOfPlayers; j++)
            {
                // Holds the player number, not the loop index; it picks the viewport below.
                GV.currentPlayer = player[j].PlayerNr;

                #region two player split
                {
                    spriteBatch.GraphicsDevice.Viewport = GV.vp[GV.currentPlayer];

                    // Immediate sort mode draws sprites in call order, so the order of the Render
                    // calls below sets the layering: back bricks, game control, bullets, hearts,
                    // players, enemies, particles, front bricks.
                    spriteBatch.Begin(SpriteSortMode.Immediate, BlendState.NonPremultiplied, SamplerState.LinearClamp, DepthStencilState.None, RasterizerState.CullCounterClockwise);

                    if (GV.NrOfPlayers == 2)
                        GV.currentPlayer = (player[j].PlayerNr + 1) % 2; // because we want to draw the other players own stuff first


                    brickControl.RenderBack(spriteBatch);
                    startEndingControl.Render(spriteBatch);


                    // Example: while drawing player 0's viewport, GV.currentPlayer is set back to
                    // 1 here.
                    if (GV.NrOfPlayers == 2)
                        GV.currentPlayer = (player[j].PlayerNr + 1) % 2; // in case the startEnding draws a new vp

                    bulletControl.Render(spriteBatch);

                    itemAndGadjet.Render(spriteBatch);

                    player[j].Render(spriteBatch);

                    // Draws the second player into this viewport as well, with GV.currentPlayer
                    // pointing at that player while it renders.
                    if (GV.NrOfPlayers == 2)
                    {
                        GV.currentPlayer = (player[j].PlayerNr + 1) % 2;
                        player[GV.currentPlayer].Render(spriteBatch);
                        GV.currentPlayer = (player[j].PlayerNr + 1) % 2;
                    }

                    enemyControl.Render(spriteBatch);

                    particleControl.Render(spriteBatch);

                    brickControl.RenderFront(spriteBatch);

                    spriteBatch.End();
                }
                #endregion
            }


        }
    }
}
