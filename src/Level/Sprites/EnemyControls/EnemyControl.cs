/*
 * Owns the list of active enemies and drives them each frame. Load and Unload are forwarded to
 * every enemy. Update runs each enemy's own Update unless GV.startLabel is set. It then removes
 * enemies whose energy has run out, with particles and a sound, wraps the survivors across the
 * level edges, and records per player the indexes of enemies near that player's camera. Render
 * draws only the recorded indexes for GV.currentPlayer, so it depends on the preceding Update.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using Robot_Platformer.Helpers;


namespace Robot_Platformer.Level.Sprites.EnemyControls
{
    public class EnemyControl
    {
        internal List<EnemyAbstract> EWalk
        {
            get { return eWalk; }
            set { eWalk = value; }
        }
        private List<EnemyAbstract> eWalk;

        public EnemyControl()
        {
            eWalk = new List<EnemyAbstract>();
        }

        public void Load()
        {
            for (int i = 0; i < eWalk.Count; i ++)
                eWalk[i].Load();
        }

        public void Unload()
        {
            for (int i = 0; i < eWalk.Count; i++)
                eWalk[i].Unload();
        }

        /// <summary>
        /// Updates enemy movement and frame, and draw bool array
        /// </summary>
        private List<int>[] eW_View;
        public void Update(ref HeartControls.HeartControl itemAndGadjet,
                           ref ParticleControls.ParticleControl bulletParticle,
                           ref BulletControls.BulletControl bulletControl,
                           ref Players.PlayerControl[] player,
                           ref BrickControls.BrickControl brickControl)
        {
            // Rebuilt every frame, so the index lists never point at enemies removed in an earlier
            // frame.
            eW_View = new List<int>[GV.NrOfPlayers];
            // The culling margin is three tiles on each side, wider than the one-tile margin used
            // for bullets.
            int inview = 3; Rectangle[] inviewrect = new Rectangle[GV.NrOfPlayers];
            for (int i = 0; i < GV.NrOfPlayers; i ++)
            {
                eW_View[i] = new List<int>();
                inviewrect[i] = new Rectangle(
                    (int)(player[i].CameraPos.X - inview * GV.LevelSize),
                    (int)(player[i].CameraPos.Y - inview * GV.LevelSize),
                    (int)(GV.ScreenSize.X + inview * 2 * GV.LevelSize),
                    (int)(GV.ScreenSize.Y + inview * 2 * GV.LevelSize));
            }

            for (int e = 0; e < eWalk.Count; e++)
            {
                // While GV.startLabel is set, enemies are frozen, but removal, wrapping and
                // visibility below still run.
                if (!GV.startLabel)
                eWalk[e].Update(ref bulletControl,
                    ref itemAndGadjet, 
                    ref bulletParticle, 
                    ref player,
                    ref brickControl);

                #region - Monster removed & bricks boundaries
                if (eWalk[e].Energy <= 0)
                {
                    Rectangle colRect = GM.RectAddVector(eWalk[e].CollisionRect, eWalk[e].Pos);
                    // The number of explosion particles is (width + height) / 20 with integer
                    // division. For example, a 40x60 rectangle gives 5 particles, and a total
                    // under 20 gives none. Each particle is placed at random inside the enemy's
                    // world-space rectangle.
                    for (int i = 0; i < (eWalk[e].CollisionRect.Width + eWalk[e].CollisionRect.Height) / 20; i++)
                        bulletParticle.AddParticle(ParticleControls.particleType.EXPLOSION_DEAD, new Vector2(GM.random.Next(colRect.Left, colRect.Right), GM.random.Next(colRect.Top, colRect.Bottom)));

                    bulletParticle.AddParticle(ParticleControls.particleType.SMACK, eWalk[e].Pos + new Vector2(eWalk[e].CollisionRect.Center.X, eWalk[e].CollisionRect.Center.Y));
                    // The post-decrement removes the enemy at e and then steps e back, so the
                    // enemy shifted into that slot is processed next. The else branch is skipped
                    // for the removed one.
                    eWalk.RemoveAt(e--);
                    SoundControl.AddSound(soundType.BIG_EXPLOSION);
                }
                else
                {
                    // An enemy more than one tile past the left edge reappears one tile past the
                    // right edge, and the reverse. An enemy falling below the bottom reappears one
                    // tile above the top. No wrap is applied at the top.
                    if (eWalk[e].Pos.X < -GV.LevelSize) eWalk[e].Pos = new Vector2(brickControl.Bricks[brickControl.Bricks.Length - 1][brickControl.Bricks[0].Length - 1].Rect.Right + GV.LevelSize, eWalk[e].Pos.Y);
                    else
                    if (eWalk[e].Pos.X > brickControl.Bricks[brickControl.Bricks.Length - 1][brickControl.Bricks[0].Length - 1].Rect.Right + GV.LevelSize) eWalk[e].Pos = new Vector2(-GV.LevelSize, eWalk[e].Pos.Y);
                    if (eWalk[e].Pos.Y > brickControl.Bricks[brickControl.Bricks.Length - 1][brickControl.Bricks[0].Length - 1].Rect.Bottom + GV.LevelSize) eWalk[e].Pos = new Vector2(eWalk[e].Pos.X, -GV.LevelSize);
                    // Visibility tests only the enemy's position point, not its whole rectangle.
                    for (int i = 0; i < GV.NrOfPlayers; i ++)
                        if (GM.RectColPoint(eWalk[e].Pos, inviewrect[i]))
                        {
                            eWalk[e].AniPlayer.DrawPos[i] = eWalk[e].Pos - player[i].CameraPos;
                            eW_View[i].Add(e);
                        }
                }
                #endregion
            }
        }

        /// <summary>
        /// Draw bool array enemy alive
        /// </summary>
        public void Render(SpriteBatch spriteBatch)
        {
            // The null check covers a Render call before the first Update.
            for (int i = 0; eW_View != null && i < eW_View[GV.currentPlayer].Count; i++)
                eWalk[eW_View[GV.currentPlayer][i]].Render(spriteBatch);
        }
    }
}
