/*
 * Drives an enemy that walks at a fixed velocity, turning back at left or right wall bricks or at
 * random, and sometimes turning toward a player below it. Each Update picks the nearest living
 * player, moves, checks brick contacts through BrickControl, fades the sprite alpha in or down on
 * fire, then runs the base CheckCollision and may fire through UpdateShooter. The walking
 * direction in dirWalk is rewritten in place, and the animation player carries color and flip
 * state between updates.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Robot_Platformer.Helpers;
using Robot_Platformer.Level.Sprites.BulletControls;
using Robot_Platformer.Level.Sprites.BrickControls;
using Robot_Platformer.Level.Sprites.Players;
using Robot_Platformer.Level.Sprites.HeartControls;
using Robot_Platformer.Level.Sprites.ParticleControls;

namespace Robot_Platformer.Level.Sprites.EnemyControls
{
    public class E_Walk_Over_Edge : EnemyAbstract
    {
        #region Atrributes
        private Vector2 dirWalk;
        private float walk_chase;
        private float walk_turnWal;

        private Color shoot_color;
        protected float shoot_prop;
        protected float shoot_speed;
        protected float shoot_damage;
        protected float shoot_pushStrength;
        protected int shoot_offset;

        #endregion

        public E_Walk_Over_Edge(EnemyType indexEnemy, 
            Vector2 pos, 
            Vector2 originPos,  
            Rectangle collisionRect, 
            float scale, 
            float energi, 
            int aniLength, 
            float timeFrame, 
            int replayLoopFrame,
            
            Vector2 dirWalk,
            float speedReduction, 
            
            float rotationHit, 
            float pushStrength, 
            float touchDamage,

            float shoot_prop,
            float shoot_speed,
            int shoot_offset,
            float shoot_damage,
            float shoot_pushStrength,
            float walk_chase,
            float walk_turnWal,

            Color shoot_color) 
            : base(indexEnemy, pos, originPos, collisionRect, scale, energi, aniLength, timeFrame, replayLoopFrame, speedReduction, rotationHit, pushStrength, touchDamage, false)
        {
            this.dirWalk = dirWalk;
            this.walk_chase = walk_chase;
            this.walk_turnWal = walk_turnWal;

            this.shoot_color = shoot_color;
            this.shoot_prop = shoot_prop;
            this.shoot_speed = shoot_speed;
            this.shoot_offset = shoot_offset;
            this.shoot_damage = shoot_damage;
            this.shoot_pushStrength = shoot_pushStrength;
        }

        #region Load
        public override void Load()
        {
            aniPlayer.Load();
        }
        #endregion

        #region UnLoad
        public override void Unload()
        {
            aniPlayer.Unload();
        }
        #endregion

        #region Update
        public override void Update(ref BulletControl bulletControl,
                                    ref HeartControl itemAndGadjet,
                                    ref ParticleControl bulletParticle,
                                    ref PlayerControl[] player,
                                    ref BrickControl brickControl)
        {
            // With two players, one whose energy is below zero counts as infinitely far; a tie,
            // including both below zero, picks index 1.
            int enemyPlayerIndex;
            if (GV.NrOfPlayers == 1)
            {
                enemyPlayerIndex = 0;
            }
            else
            {
                float l1 = GV.p_energy[0] >= 0 ? (player[0].Pos - pos).Length() : 1e15f;
                float l2 = GV.p_energy[1] >= 0 ? (player[1].Pos - pos).Length() : 1e15f;
                enemyPlayerIndex = l1 < l2 ? 0 : 1;
            }

            aniPlayer.Update();

            dir = Vector2.Zero;

            // dir is rebuilt each update, so dirWalk (0.08, 0.15) moves the enemy by (1.328, 2.49)
            // per call.
            dir += dirWalk * 16.6f;


            pos += dir;

            Color startColor = aniPlayer.StartColor;
            // The sprite fades in by 2 alpha per update up to 255, and a fire tile
            // takes 4 back per update while alpha is above 150.
            if (startColor.A < 254)
                startColor.A += 2;

            bool horMov = false;
            bool onPlat = false;
            if (!horMov)
            {
                // The collision rectangle is shifted into world space, pos goes by reference so
                // the brick check may change it, and the four limits come from the rectangle's
                // edges and GV.LevelSize.
                List<Brick> brickCols = brickControl.BrickColRects(GM.RectAddVector(collisionRect, pos), ref pos,
                    -collisionRect.Right,
                    -collisionRect.Left + GV.LevelSize,
                    -collisionRect.Bottom,
                    -collisionRect.Top + GV.LevelSize, false);
                for (int i = 0; i < brickCols.Count; i++) 
                {
                    // Next(1000)/1000 gives 0.000 to 0.999 in steps of 0.001, so walk_turnWal
                    // 0.001 turns only when Next returns 0, 1 in 1000 per brick checked; the break
                    // also skips fire checks on the remaining bricks.
                    if (brickCols[i].Type == (int)brickType.LEFT || brickCols[i].Type == (int)brickType.RIGHT || (GM.random.Next(1000) / 1000f < walk_turnWal))
                    {
                        horMov = true;
                        dirWalk.X = -dirWalk.X;
                        break;
                    }

                    if (brickCols[i].Type == (int)brickType.FIRE)
                    {
                        // With the fade-in above, one fire brick nets -2 alpha per update, so the
                        // sprite sinks toward about 150 while it stays in fire.
                        if (startColor.A > 150)
                            startColor.A -= 4;
                        onPlat = true;
                    }
                }
            }

            aniPlayer.StartColor = startColor;

            CheckCollision(ref player[enemyPlayerIndex], ref bulletParticle);

            // The enemy does not shoot while standing in fire.
            if (!onPlat)
                UpdateShooter(ref bulletControl, ref player[enemyPlayerIndex]);

            // Chasing happens only when no turn occurred this update and the player has a larger
            // Y; walk_chase 0.01 passes for 100 of the 10000 draws, 1 percent per update, and only
            // the sign of dirWalk.X changes.
            if (!horMov && player[enemyPlayerIndex].Pos.Y > pos.Y && GM.random.Next(10000) / 10000f < walk_chase)
            {
                if (player[enemyPlayerIndex].Pos.X > pos.X)
                    dirWalk.X = Math.Abs(dirWalk.X);
                else
                    dirWalk.X = -Math.Abs(dirWalk.X);
            }

            aniPlayer.SpriteEffect = dirWalk.X < 0 ? SpriteEffects.None : SpriteEffects.FlipHorizontally;
        }
        #endregion

        protected void UpdateShooter(ref BulletControl bulletControl, ref PlayerControl player)
        {
            // Fires when a draw from 0 to 0.9999 is below shoot_prop, so shoot_prop is the chance
            // per update; 0 never fires.
            if (shoot_prop > GM.random.Next(10000) / 10000f)
            {
                // The aim turns by Next(-shoot_offset, shoot_offset)/1000 radians: shoot_offset
                // 1000 spreads it from -1.0 to 0.999, and 0 aims straight at the player.
                Vector2 dirMod = Vector2.Transform(player.Pos - pos, Matrix.CreateRotationZ(GM.random.Next(-shoot_offset, shoot_offset)/1000.0f));
                dirMod.Normalize();

                // Size follows damage, clamped to 0.12 through 0.25: damage 10 gives 0.1, raised
                // to 0.12, and damage 20 gives 0.2.
                float scale = shoot_damage / 100.0f;
                if (scale < 0.12f)
                    scale = 0.12f;
                else if (scale > 0.25f)
                    scale = 0.25f;

                bulletControl.Add_E_Bullet(new Bullet(pos, dirMod * shoot_speed, 0,shoot_color, scale, shoot_damage, shoot_pushStrength));
            }
        }



        #region Render

        public override void Render(SpriteBatch spriteBatch)
        {
            aniPlayer.Render(spriteBatch);
        }

        #endregion
    }
}
