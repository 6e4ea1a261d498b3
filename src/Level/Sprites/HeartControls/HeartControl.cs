/*
 * Keeps a list of hearts (held in fields named coins) and, on each ending update, lets every heart
 * report which players picked it up. For each pickup it spawns a heart explosion, sets that
 * player's PickedUpEnergy flag and queues a win sound. Hearts that every player has collected are
 * removed. For each player it records the indices of the remaining hearts near that player's
 * camera, and Render draws only the current player's recorded hearts. Load has to run before
 * Render, because it sets the shared draw rectangle.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Robot_Platformer.Level.Sprites.Players;
using Robot_Platformer.Level.Sprites.BrickControls;
using Robot_Platformer.Helpers;
using Robot_Platformer.Level.Sprites.ParticleControls;

namespace Robot_Platformer.Level.Sprites.HeartControls
{
    public class HeartControl
    {
        #region Coins
        // Coins list
        private List<Heart> coins;

        // Coin draw rectangle
        private Rectangle coinDrawRect;

        // Integerlist with coins in view
        private List<int>[] coinsInView;
        #endregion

        #region Properties
        public List<Heart> Coins
        {
            get { return coins; }
            set { coins = value; }
        }

        public List<int>[] CoinsInView
        {
            get { return coinsInView; }
            set { coinsInView = value; }
        }
        #endregion

        #region Constructor
        // Construktor
        public HeartControl()
        {
            coins = new List<Heart>();
            // Each slot stays null until the first UpdateEnding, which is why Render checks for
            // null.
            coinsInView = new List<int>[GV.NrOfPlayers];
        }
        #endregion

        #region Load
        // Loads coins
        public void Load()
        {
            // Sätter hjärtans halv storlek
            Heart.texHalfSize = new Vector2(GT.coinTex[0].Width, GT.coinTex[0].Height) / 2;
            // Sätter hjärtans drawrectangle
            coinDrawRect = new Rectangle(0, 0, GT.coinTex[0].Width, GT.coinTex[0].Height);
        }
        #endregion

        // Update coins
        #region UpdateEnding
        // Ending spawns some coins in there
        public void UpdateEnding(ref PlayerControl[] player, ref ParticleControl particleControl, ref Robot_Platformer.Level.Sprites.BulletControls.BulletControl bulletControl, ref BrickControl brickControl)
        {
            int extraRows = 1;
            Rectangle[] viewRect = new Rectangle[GV.NrOfPlayers];
            for (int i = 0; i < GV.NrOfPlayers; i++)
            {
                // With extraRows = 1, the rectangle starts one LevelSize left of and above the
                // camera and is two LevelSize wider and taller than the screen, so hearts just off
                // screen still count as in view.
                viewRect[i] = new Rectangle((int)(player[i].CameraPos.X - extraRows * GV.LevelSize),
                    (int)(player[i].CameraPos.Y - extraRows * GV.LevelSize),
                    (int)(GV.ScreenSize.X + extraRows * 2 * GV.LevelSize),
                    (int)(GV.ScreenSize.Y + extraRows * 2 * GV.LevelSize));
                // The lists are rebuilt from scratch every call, so no indices carry over from the
                // previous frame.
                coinsInView[i] = new List<int>();
            }
            for (int i = 0; i < coins.Count; i++)
            {
                List<int> playersPickedUp = coins[i].UpdateAndCollect(ref player, ref brickControl);
                for (int j = 0; j < playersPickedUp.Count; j++)
                {
                    // Only player indices 0 and 1 get effects, and any other returned value is
                    // ignored.
                    switch (playersPickedUp[j])
                    {
                        // Returned value 0 is player one
                        case 0:
                            // Next(-100, 100) / 10 gives an offset from -10.0 to 9.9 on each axis.
                            particleControl.AddParticle(particleType.EXPLOSION_HEART, coins[i].Pos + new Vector2(GM.random.Next(-100, 100) / 10.0f, GM.random.Next(-100, 100) / 10.0f));
                            player[playersPickedUp[j]].PickedUpEnergy = true;
                            SoundControl.AddSound(soundType.WIN);
                            break;
                        // Returned value 1 is player two
                        case 1:
                            particleControl.AddParticle(particleType.EXPLOSION_HEART, coins[i].Pos + new Vector2(GM.random.Next(-100, 100) / 10.0f, GM.random.Next(-100, 100) / 10.0f));
                            player[playersPickedUp[j]].PickedUpEnergy = true;
                            SoundControl.AddSound(soundType.WIN);
                            break;
                    }
                }
                bool allPickedUp = true;
                for (int j = 0; j < GV.NrOfPlayers; j++)
                {
                    // The heart counts as finished only when the pickup flag is true for every
                    // player.
                    allPickedUp &= coins[i].PlayerPickedUp[j];
                }
                if (allPickedUp)
                {
                    // Removal happens only at the current index, so indices already stored in
                    // coinsInView are lower and stay valid. Stepping i back keeps the loop from
                    // skipping the heart that shifts into this slot.
                    coins.RemoveAt(i);
                    i--;
                }
                else
                {
                    for (int j = 0; j < GV.NrOfPlayers; j++)
                    {
                        // A player stops seeing a heart once that player has picked it up, even
                        // while others still can.
                        if (!coins[i].PlayerPickedUp[j] && GM.RectColPoint(coins[i].Pos, viewRect[j]))
                            coinsInView[j].Add(i);
                    }
                }
            }
        }
        #endregion

        // Render coins
        #region Render
        public void Render(SpriteBatch spriteBatch)
        {
            // Looking up the current player's index list keeps drawing limited to hearts in that
            // player's view.
            for (int i = 0; coinsInView[GV.currentPlayer] != null && i < coinsInView[GV.currentPlayer].Count; i++)
                spriteBatch.Draw(GT.coinTex[coins[coinsInView[GV.currentPlayer][i]].Frame],
                    coins[coinsInView[GV.currentPlayer][i]].AniPos[GV.currentPlayer],
                    coinDrawRect,
                    coins[coinsInView[GV.currentPlayer][i]].EnergyColor[GV.currentPlayer], 0, Vector2.Zero,
                    1f, SpriteEffects.None, 0f);
        }
        #endregion
    }
}
