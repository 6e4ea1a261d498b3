/*
 * Moves an enemy in a straight line that bounces off level bricks and hurts players it touches.
 * The constructor picks a random facing and a random direction of length 0.1. Each Update advances
 * the animation, steps the position, asks BrickControl which brick sides were hit and turns the
 * direction away from each. It then runs the base collision check against one or both players,
 * depending on GV.NrOfPlayers.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

using Robot_Platformer.Helpers;
using Robot_Platformer.Level.Sprites.ParticleControls;
using Robot_Platformer.Level.Sprites.BulletControls;
using Robot_Platformer.Level.Sprites.HeartControls;
using Robot_Platformer.Level.Sprites.Players;
using Robot_Platformer.Level.Sprites.BrickControls;

namespace Robot_Platformer.Level.Sprites.EnemyControls
{
    public class E_SPRING : EnemyAbstract
    {
        private Vector2 centerPos;
        private float radius;
        public E_SPRING(EnemyType indexEnemy, Vector2 pos, Vector2 originPos, Rectangle collisionRect, float scale, float energi, int aniLength
                , float timeFrame, int replayLoopFrame, float speed, float radius, float rotationHit, float pushStrength, float touchDamage)
            : base(indexEnemy, pos, originPos, collisionRect, scale, energi, aniLength, timeFrame, replayLoopFrame, speed, rotationHit, pushStrength, touchDamage , true)
        {
            this.centerPos = pos;
            this.radius = radius;
            // Even odds of a mirrored sprite: draws 0 to 49 out of 0 to 99 leave it unflipped.
            aniPlayer.SpriteEffect = GM.random.Next(100) < 50 ?  SpriteEffects.None : SpriteEffects.FlipHorizontally;

            // Both components lie in 0 to 999, so the start direction has non-negative X and Y;
            // after normalising and dividing by 10 its length is 0.1.
            dir = new Vector2(GM.random.Next(1000), GM.random.Next(1000));
            dir.Normalize();
            dir /= 10;
        }
        public override void Load()
        {
            aniPlayer.Load();
        }
        public override void Unload()
        {
            aniPlayer.Unload();
        }

        public override void Update(ref BulletControl bulletControl, ref HeartControl itemAndGadjet, ref ParticleControl bulletParticle, ref PlayerControl[] player, ref BrickControl brickControl)
        {
            aniPlayer.Update();

            // 0.1 times 16.6 moves the enemy about 1.66 units each update, however long the frame
            // took.
            pos += dir * 16.6f; 
            // The collision rectangle is shifted to the current position. pos is passed by ref, so
            // BrickColRects may move it; the limits come from the rectangle's edges, with
            // GV.LevelSize added to the left and top ones.
            var brickCols = brickControl.BrickColRects(
                         GM.RectAddVector(collisionRect, pos), ref pos, -collisionRect.Right, -collisionRect.Left + GV.LevelSize, -collisionRect.Bottom, -collisionRect.Top + GV.LevelSize, false);

            // Math.Abs sets the sign instead of negating, so repeated hits on one side keep the
            // direction pointing away rather than flipping it back. E.g. a LEFT hit with dir.X
            // 0.08 gives -0.08, and a second LEFT hit leaves it at -0.08.
            for (int i = 0; i < brickCols.Count; i++)
            {
                if (brickCols[i].Type == (int)brickType.LEFT)
                {
                    dir.X = -Math.Abs(dir.X);
                }
                else if (brickCols[i].Type == (int)brickType.RIGHT)
                {
                    dir.X = Math.Abs(dir.X);
                }
                else if (brickCols[i].Type == (int)brickType.UP)
                {
                    dir.Y = -Math.Abs(dir.Y);
                }
                else if (brickCols[i].Type == (int)brickType.DOWN)
                {
                    dir.Y = Math.Abs(dir.Y);
                }
            }

            // With one player only player[0] is checked, so the array may hold a single entry in
            // that mode.
            if (GV.NrOfPlayers == 1)
            {
                CheckCollision(ref player[0], ref bulletParticle);
            }
            else
            {
                CheckCollision(ref player[0], ref bulletParticle);
                CheckCollision(ref player[1], ref bulletParticle);
            }
        }
        public override void Render(SpriteBatch spriteBatch) { aniPlayer.Render(spriteBatch); }
    }

   
}
