/*
 * Owns all short-lived particles. AddParticle turns a particle kind into a Text particle with its
 * tint and scale. Update advances every particle, removes finished ones and, for each player,
 * records the indices of particles inside a padded camera rectangle and stores their screen
 * positions. Render draws only the current player's list. The index lists point into particle, so
 * Update has to repair them whenever it removes an entry, and Render draws nothing until the first
 * Update has built them.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Robot_Platformer.Helpers;
using Robot_Platformer.Level.Sprites.Players;
using Robot_Platformer.Level.Sprites.EnemyControls;

namespace Robot_Platformer.Level.Sprites.ParticleControls
{
    public class ParticleControl
    {
        List<ParticleAbstract> particle;
        List<Int32>[] particleInview;
        Vector2 origin;
        int maxParticle;
        /// <summary>
        /// Counts fire and lightning particles so that every third one gets the dark tint.
        /// </summary>
        int fire_smoke = 0;
        public ParticleControl()
        {
            origin = new Vector2(64, 64);
            particle = new List<ParticleAbstract>();
            if (maxParticle == 2)
                maxParticle = 150;
            else
                maxParticle = 300;

        }
        public void AddParticle(particleType pType, Vector2 pos)
        {

            switch (pType)
            {
                case particleType.EXPLOSION_HEART:
                    particle.Add(new Text(pType, pos, new Color(126, 1, 1, 122), 0.55f, 10));
                    break;
                case particleType.EXPLOSION_DEAD:
                    particle.Add(new Text(pType, pos, new Color(255, 255, 255, 80), 1f, 5));
                    break;
                case particleType.EXPLOSION_HIT:
                    // Next(40) / 100 + 0.4 gives a scale from 0.40 to 0.79.
                    particle.Add(new Text(pType, pos, new Color(255, 255, 255, 255), GM.random.Next(40) / 100f + 0.4f, 5));
                    break;
                case particleType.EXPLOSION_FIRE:
                case particleType.EXPLOSION_LIGHTNING:
                    // With post-increment, counter values 0, 3, 6 and so on (the 1st, 4th and 7th
                    // calls) get the dark reddish tint and the rest get white.
                    if (fire_smoke++ % 3 == 0)
                        particle.Add(new Text(pType, pos, new Color(110, 50, 50, 80), GM.random.Next(55) / 100f + 0.4f, 10));
                    else
                        particle.Add(new Text(pType, pos, new Color(255, 255, 255, 80), GM.random.Next(55) / 100f + 0.4f, 10));
                    break;
                case particleType.EXPLOSION_BULLET:
                    // A bullet explosion reuses the EXPLOSION_DEAD kind at a smaller 0.35 scale.
                    particle.Add(new Text(particleType.EXPLOSION_DEAD, pos, new Color(255, 255, 255, 80), 0.35f, 5));
                    break;
                default:
                    // Any other kind becomes one of four comic-word particles chosen at random,
                    // each with a random colour from MakeClearColor.
                    switch (GM.random.Next(100000) % 4)
                    {
                        case 0: particle.Add(new Text(particleType.KABOOM, pos, GM.MakeClearColor(), 1, 2)); break;
                        case 1: particle.Add(new Text(particleType.POW, pos, GM.MakeClearColor(), 1, 2)); break;
                        case 2: particle.Add(new Text(particleType.SMACK, pos, GM.MakeClearColor(), 1, 2)); break;
                        default: particle.Add(new Text(particleType.BOOM, pos, GM.MakeClearColor(), 1, 2)); break;
                    }
                    break;
            }
        }
        public void Update(ref EnemyControl enemyControl, ref PlayerControl[] player)
        {
            // The lists are rebuilt on every call, one per player.
            particleInview = new List<Int32>[GV.NrOfPlayers];
            int addOffscreen = 2;
            Rectangle[] inview = new Rectangle[GV.NrOfPlayers];
            for (int k = 0; k < GV.NrOfPlayers; k++)
            {
                particleInview[k] = new List<int>();
                // The camera rectangle is padded by 2 * LevelSize on every side, so its width is
                // the screen width plus 4 * LevelSize.
                inview[k] = new Rectangle((int)(player[k].CameraPos.X - addOffscreen * GV.LevelSize), (int)(player[k].CameraPos.Y - addOffscreen * GV.LevelSize), (int)(GV.ScreenSize.X + addOffscreen*2*GV.LevelSize), (int)(GV.ScreenSize.Y + addOffscreen * 2 * GV.LevelSize));
                for (int i = 0; i < particle.Count; i++)
                {
                    // Passes the frame count of texture set 4. Because this sits inside the player
                    // loop, each particle's Update runs once per player per call.
                    particle[i].Update(GT.particleTex[4].Length);
                    if (particle[i].EndLoop)
                    {
                        // Stepping i back after removal keeps the next particle from being
                        // skipped. The earlier players' lists drop the index and shift the later
                        // ones down, so they keep pointing at the same particles.
                        particle.RemoveAt(i);
                        for (int m = 0; m < k; m++)
                        {
                            // Remove takes out the value i, not the i-th entry. For example, with
                            // [2, 5, 7] and particle 5 removed, the list becomes [2, 7] and then
                            // [2, 6].
                            particleInview[m].Remove(i);
                            for (int n = 0; n < particleInview[m].Count; n++)
                                if (particleInview[m][n] > i)
                                    particleInview[m][n]--;
                        }
                        i--;
                    }
                    else if (GM.RectColPoint(particle[i].Pos, inview[k]))
                    {
                        // Screen position relative to this player's camera, which Render reads
                        // back for the same player.
                        particle[i].DrawPos[k] = particle[i].Pos - player[k].CameraPos;
                        particleInview[k].Add(i);
                    }
                }
            }
        }
        public void Render(SpriteBatch spriteBatch)
        {
            // The null check covers a Render that comes before the first Update.
            for (int i = 0; particleInview != null && i < particleInview[GV.currentPlayer].Count; i++)
            {
                int j = particleInview[GV.currentPlayer][i];
                // Indices at or past the list's end are skipped instead of read.
                if (particle.Count > j)
                    switch (particle[j].PType)
                    {
                        case particleType.POW:
                        case particleType.BOOM:
                        case particleType.KABOOM:
                        case particleType.SMACK:
                            // Comic-word kinds use the texture set indexed by their own kind, and
                            // every other kind uses set 4. All of them share the fixed (64, 64)
                            // origin.
                            spriteBatch.Draw(GT.particleTex[(int)particle[j].PType][particle[particleInview[GV.currentPlayer][i]].FrameIndex],
                                particle[particleInview[GV.currentPlayer][i]].DrawPos[GV.currentPlayer], null, particle[particleInview[GV.currentPlayer][i]].StartColor,
                                particle[particleInview[GV.currentPlayer][i]].Rotation, origin, particle[particleInview[GV.currentPlayer][i]].Scale,
                            SpriteEffects.None, 0);
                            break;
                        default:
                            spriteBatch.Draw(GT.particleTex[4][particle[particleInview[GV.currentPlayer][i]].FrameIndex],
                                particle[particleInview[GV.currentPlayer][i]].DrawPos[GV.currentPlayer], null, particle[particleInview[GV.currentPlayer][i]].StartColor,
                                particle[particleInview[GV.currentPlayer][i]].Rotation, origin, particle[particleInview[GV.currentPlayer][i]].Scale,
                            SpriteEffects.None, 0);
                            break;
                    }
            }
        }
    }
}
