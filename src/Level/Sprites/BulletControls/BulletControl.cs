/*
 * Keeps player shots and enemy shots in two lists and advances them once per frame. Each shot is
 * checked against bricks, players, enemies and moving bricks, and spent shots are dropped with
 * particles and sounds. Update rebuilds, per player, lists of indexes of the shots near that
 * player's camera, and Render draws from those lists for GV.currentPlayer. Render therefore
 * depends on the preceding Update and draws nothing before the first one. A player shot that
 * strikes a shielded enemy is flipped sideways and moved into the enemy list, so it can then hurt
 * players.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using Robot_Platformer.Helpers;

namespace Robot_Platformer.Level.Sprites.BulletControls
{
    public class BulletControl
    {
        public List<Bullet> P_Bullets
        {
            get { return p_Bullets; }
            set { p_Bullets = value; }
        }
        /// <summary>
        /// Player shots can be replaced or appended through P_Bullets. Enemy shots enter only
        /// through Add_E_Bullet or by being reflected in Update.
        /// </summary>
        private List<Bullet> p_Bullets, e_Bullets;
        Vector2 origin;

        public BulletControl()
        {
            // The rotation and scale pivot that Render passes to SpriteBatch.Draw, in texture
            // pixels.
            origin = new Vector2(64, 64);
            p_Bullets = new List<Bullet>();
            e_Bullets = new List<Bullet>();
        }

        public void Add_E_Bullet(Bullet bullet)
        {
            // The cap of 300 counts both lists together. A new enemy shot is silently dropped when
            // the cap is reached.
            if(p_Bullets.Count + e_Bullets.Count < 300)
                e_Bullets.Add(bullet);
        }

        /// <summary>
        /// Check bullet collision to target and remove bullet
        /// </summary>
        private List<int>[] pB_inview, eB_inview;
        /// <summary>
        /// For each player index, this loops first over enemy shots, then over player shots. Moving
        /// each shot and testing it against static bricks happens only in the pass for player 0.
        /// Hits against the current player, enemies, level bounds and moving bricks are tested in
        /// every player's pass. Visibility is gathered in a separate loop afterwards, so the stored
        /// indexes point at the lists as they are after all removals.
        /// </summary>
        public void Update(ref EnemyControls.EnemyControl enemyControl, 
                           ref ParticleControls.ParticleControl particleControl, 
                           ref Players.PlayerControl[] player,
                           ref BrickControls.BrickControl brickControl)
        {
            // These lists are recreated every frame, so they hold only this frame's indexes.
            pB_inview = new List<int>[GV.NrOfPlayers];
            eB_inview = new List<int>[GV.NrOfPlayers];
            // inview is a margin in tiles. The culling rectangle is the screen grown by one
            // GV.LevelSize on every side. For example, with a tile size of 40, a 800x480 screen
            // and the camera at (100,0), the rectangle is (60,-40,880,560).
            int inview = 1; Rectangle[] inviewrect = new Rectangle[GV.NrOfPlayers];
            for (int i = 0; i < GV.NrOfPlayers; i ++)
            {
                pB_inview[i] = new List<int>(); eB_inview[i] = new List<int>();
                inviewrect[i] = new Rectangle(
                    (int)(player[i].CameraPos.X - inview * GV.LevelSize),
                    (int)(player[i].CameraPos.Y - inview * GV.LevelSize),
                    (int)(GV.ScreenSize.X + inview * 2 * GV.LevelSize),
                    (int)(GV.ScreenSize.Y + inview * 2 * GV.LevelSize));
                // After every RemoveAt, the index steps back by one so the shot that moved into
                // the freed slot is not skipped.
                for (int b = 0; b < e_Bullets.Count; b++)
                {
                    // Doing this only when i is 0 moves and brick-tests each shot once per frame,
                    // whatever the number of players.
                    if (i == 0)
                    {
                        e_Bullets[b].Update();
                        int brickindex = brickControl.BrickColPoint(e_Bullets[b].Pos);
                        switch (brickindex)
                        {
                            // No brick (-1) and the three non-wall tiles (updraft, lightning,
                            // fire) let the shot fly on; any other brick index removes it.
                            case -1:
                            case (int)BrickControls.brickType.AIR_UP:
                            case (int)BrickControls.brickType.LIGHTNING:
                            case (int)BrickControls.brickType.FIRE:
                                break;
                            default:
                                particleControl.AddParticle(ParticleControls.particleType.EXPLOSION_BULLET, e_Bullets[b].Pos);
                                e_Bullets.RemoveAt(b);
                                // continue skips the player and bounds tests for the shot just
                                // removed.
                                b--;
                                continue;
                        }
                    }
                    // The player's collision rectangle is moved to world space by the player's
                    // position. A hit counts only while that player's energy is not negative.
                    if (GM.RectColPoint(e_Bullets[b].Pos, GM.RectAddVector(player[i].Col, player[i].Pos)) && GV.p_energy[i] >= 0)
                    {
                        particleControl.AddParticle(ParticleControls.particleType.EXPLOSION_BULLET, e_Bullets[b].Pos);
                        GV.p_energy[i] -= e_Bullets[b].Damage;
                        // Dir is normalized so the push uses only PushStrength as its size,
                        // whatever the shot's speed.
                        player[i].PushHead(Vector2.Normalize(e_Bullets[b].Dir) * e_Bullets[b].PushStrength, false);
                        e_Bullets.RemoveAt(b);
                        b--;
                        SoundControl.AddSound(soundType.HIT);
                    }
                    else
                    {
                        bool colStarts = false;
                        // The level extent is taken from the right and bottom edges of the brick
                        // at the last index in both dimensions. A shot more than one tile outside
                        // on any side is dropped without a particle or sound.
                        if (e_Bullets[b].Pos.X < -GV.LevelSize ||
                        e_Bullets[b].Pos.X > brickControl.Bricks[brickControl.Bricks.Length - 1][brickControl.Bricks[0].Length - 1].Rect.Right + GV.LevelSize ||
                        e_Bullets[b].Pos.Y < -GV.LevelSize ||
                        e_Bullets[b].Pos.Y > brickControl.Bricks[brickControl.Bricks.Length - 1][brickControl.Bricks[0].Length - 1].Rect.Bottom + GV.LevelSize)
                        {
                            e_Bullets.RemoveAt(b);
                            b--;
                            colStarts = true;
                        }
                        else
                        {
                            // colStarts ends the loop after a removal, so the stale index b is not
                            // tested again. Null slots in MovingBricks are skipped.
                            for (int m = 0; !colStarts && m < brickControl.MovingBricks.Length; m ++)
                                if (brickControl.MovingBricks[m] != null)
                                {
                                    if (GM.RectColPoint(e_Bullets[b].Pos, GM.RectAddVector(brickControl.MovingBricks[m].Rect, brickControl.MovingBricks[m].Pos)))
                                    {
                                        particleControl.AddParticle(ParticleControls.particleType.EXPLOSION_BULLET, e_Bullets[b].Pos);
                                        e_Bullets.RemoveAt(b);
                                        b--;
                                        colStarts = true;
                                        SoundControl.AddSound(soundType.SMALL_EXPLOSION);
                                    }
                                }
                        }
                    }
                }
                // Player shots go through the same removal pattern as enemy shots, using p-- after
                // each RemoveAt.
                for (int p = 0; p < p_Bullets.Count; p ++)
                {
                    if (i == 0)
                    {
                        p_Bullets[p].Update();
                        int brickindex = brickControl.BrickColPoint(p_Bullets[p].Pos);
                        switch (brickindex)
                        {
                            case -1:
                            case (int)BrickControls.brickType.AIR_UP:
                            case (int)BrickControls.brickType.LIGHTNING:
                            case (int)BrickControls.brickType.FIRE:
                                break;
                            default:
                                SoundControl.AddSound(soundType.SMALL_EXPLOSION);
                                particleControl.AddParticle(ParticleControls.particleType.EXPLOSION_BULLET, p_Bullets[p].Pos);
                                p_Bullets.RemoveAt(p);
                                p--;
                                continue;
                        }
                    }
                    bool colStarts = false;
                    // The enemy scan stops at the first enemy hit, so a shot damages at most one
                    // enemy.
                    for (int e = 0; !colStarts && e < enemyControl.EWalk.Count; e ++)
                    {
                        if (GM.RectColPoint(p_Bullets[p].Pos, GM.RectAddVector(enemyControl.EWalk[e].CollisionRect, enemyControl.EWalk[e].Pos)))
                        {
                            // The shot is reflected by negating only its X direction and
                            // recolouring it red. It is added straight to e_Bullets, so the 300
                            // cap in Add_E_Bullet does not apply.
                            if (enemyControl.EWalk[e].Sheild)
                            {
                                Bullet newBullet = p_Bullets[p];
                                Vector2 dir = newBullet.Dir; dir.X = -dir.X;
                                newBullet.Dir = dir; newBullet.StartColor = Color.Red;
                                e_Bullets.Add(newBullet);
                                SoundControl.AddSound(soundType.SMALL_EXPLOSION);
                            }
                            else
                            {
                                particleControl.AddParticle(ParticleControls.particleType.EXPLOSION_BULLET, p_Bullets[p].Pos);
                                // Damage always uses player 0's P_shootPower, whichever player
                                // fired.
                                enemyControl.EWalk[e].Energy -= player[0].P_shootPower;
                                SoundControl.AddSound(soundType.SMALL_EXPLOSION);
                            }
                            p_Bullets.RemoveAt(p);
                            p--;
                            colStarts = true;
                        }
                    }
                    // Unlike enemy shots, player shots have no top bound, so a player shot above
                    // the level is kept until it hits something or leaves another side.
                    if (!colStarts)
                        if (p_Bullets[p].Pos.X < -GV.LevelSize || 
                            p_Bullets[p].Pos.X > brickControl.Bricks[brickControl.Bricks.Length - 1][brickControl.Bricks[0].Length - 1].Rect.Right + GV.LevelSize ||
                            p_Bullets[p].Pos.Y > brickControl.Bricks[brickControl.Bricks.Length - 1][brickControl.Bricks[0].Length - 1].Rect.Bottom + GV.LevelSize)
                        {
                            p_Bullets.RemoveAt(p);
                            p--;
                            colStarts = true;
                        }
                        else
                        {
                            for (int m = 0; !colStarts && m < brickControl.MovingBricks.Length; m++)
                                if (brickControl.MovingBricks[m] != null)
                                {
                                    if (GM.RectColPoint(p_Bullets[p].Pos, GM.RectAddVector(brickControl.MovingBricks[m].Rect, brickControl.MovingBricks[m].Pos)))
                                    {
                                        particleControl.AddParticle(ParticleControls.particleType.EXPLOSION_BULLET, p_Bullets[p].Pos);
                                        p_Bullets.RemoveAt(p);
                                        p--;
                                        colStarts = true;
                                        SoundControl.AddSound(soundType.SMALL_EXPLOSION);
                                    }
                                }
                        }
                }
            }

            // The draw position is stored per player as the world position minus that player's
            // camera. The index is recorded only when the shot's point lies inside the culling
            // rectangle.
            for (int i = 0; i < GV.NrOfPlayers; i ++)
            {
                for (int b = 0; b < e_Bullets.Count; b ++)
                    if (GM.RectColPoint(e_Bullets[b].Pos, inviewrect[i]))
                    {
                        e_Bullets[b].DrawPos[i] = e_Bullets[b].Pos - player[i].CameraPos;
                        eB_inview[i].Add(b);
                    }
                for (int p = 0; p < p_Bullets.Count; p++)
                    if (GM.RectColPoint(p_Bullets[p].Pos, inviewrect[i]))
                    {
                        p_Bullets[p].DrawPos[i] = p_Bullets[p].Pos - player[i].CameraPos;
                        pB_inview[i].Add(p);
                    }
            }
        }

        /// <summary>
        /// Draw bullet
        /// </summary>
        public void Render(SpriteBatch spriteBatch)
        {
            // The null check covers a Render call before the first Update. Only the current
            // player's index list is drawn.
            for (int p = 0; pB_inview != null && p < pB_inview[GV.currentPlayer].Count; p ++)
                spriteBatch.Draw(GT.bulletTex, p_Bullets[pB_inview[GV.currentPlayer][p]].DrawPos[GV.currentPlayer], null, p_Bullets[pB_inview[GV.currentPlayer][p]].StartColor, p_Bullets[pB_inview[GV.currentPlayer][p]].Rotation, origin, p_Bullets[pB_inview[GV.currentPlayer][p]].Scale, SpriteEffects.None, 0);
            for (int b = 0; eB_inview != null && b < eB_inview[GV.currentPlayer].Count; b ++)
                spriteBatch.Draw(GT.bulletTex, e_Bullets[eB_inview[GV.currentPlayer][b]].DrawPos[GV.currentPlayer], null, e_Bullets[eB_inview[GV.currentPlayer][b]].StartColor, e_Bullets[eB_inview[GV.currentPlayer][b]].Rotation, origin, e_Bullets[eB_inview[GV.currentPlayer][b]].Scale, SpriteEffects.None, 0);
        }
    }
}
