/*
 * Wall enemy whose collision shape follows its animation frame. Each update advances the
 * animation, picks a collision height between 60 and 230 for the current frame, and derives from
 * it a top hit strip and left, right and bottom danger strips, each 15 units thick. In two-player
 * mode both players are checked.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Robot_Platformer.Helpers;
using Robot_Platformer.Level.Sprites.BrickControls;
using Robot_Platformer.Level.Sprites.Players;
using Robot_Platformer.Level.Sprites.BulletControls;
using Robot_Platformer.Level.Sprites.ParticleControls;
using Robot_Platformer.Level.Sprites.HeartControls;

namespace Robot_Platformer.Level.Sprites.EnemyControls
{
    public class E_Wall_attack : EnemyAbstract
    {
        /// <summary>
        /// Passes 0 in the two base slots that E_BompFly fills with speedReduction and rotationHit,
        /// and true in the last slot, where E_BompFly passes false.
        /// </summary>
        public E_Wall_attack(EnemyType indexEnemy, Vector2 pos, Vector2 originPos, Rectangle collisionRect, float scale, float energi, int aniLength, float timeFrame, int replayLoopFrame, float pushStrength, float touchDamage)
           : base(indexEnemy, pos, originPos, collisionRect, scale, energi, aniLength, timeFrame, replayLoopFrame, 0, 0, pushStrength, touchDamage, true)
        {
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

            // The width stays 52 and the top stays at -26; only the height changes, peaking at 230
            // for frames 6 to 8. A frame above 23 matches no case and keeps the previous
            // rectangle.
            switch (aniPlayer.Frame)
            {
                case 0:
                case 23:
                    collisionRect = new Rectangle(-26, -26, 52, 60); break;
                case 1:
                    collisionRect = new Rectangle(-26, -26, 52, 70); break;
                case 20:
                case 21:
                    collisionRect = new Rectangle(-26, -26, 52, 80); break;
                case 19:
                case 22:
                    collisionRect = new Rectangle(-26, -26, 52, 90); break;

                case 2:
                case 18:
                    collisionRect = new Rectangle(-26, -26, 52, 120); break;

                case 3:
                case 13:
                case 14:
                case 15:
                case 16:
                case 17:
                    collisionRect = new Rectangle(-26, -26, 52, 180); break;
                case 4:
                case 5:
                case 9:
                case 10:
                case 11:
                case 12:
                    collisionRect = new Rectangle(-26, -26, 52, 220); break;
                case 6:
                case 7:
                case 8:
                    collisionRect = new Rectangle(-26, -26, 52, 230); break;
            }
            // With a scale of 1, the transform and multiplications leave the rectangle unchanged.
            var scale = 1f;
            var dangerL = 15;
            // Captured before scaling, so it holds the unscaled frame rectangle.
            originalColRect = new Rectangle(collisionRect.X, collisionRect.Y, collisionRect.Width, collisionRect.Height);
            Vector2 newXY = Vector2.Transform(new Vector2(collisionRect.X, collisionRect.Y), Matrix.CreateScale(scale));
            collisionRect = new Rectangle((int)newXY.X, (int)newXY.Y, (int)(collisionRect.Width * scale), (int)(collisionRect.Height * scale));
            hitRect = new Rectangle(collisionRect.X, collisionRect.Y, collisionRect.Width, dangerL);
            // For frame 6, with height 230: hitRect is (-26,-26,52,15), dangerRectL is
            // (-26,-11,15,200), dangerRectR is (11,-11,15,200) and dangerRectD is (-26,189,52,15).
            // The side strips leave out 15 units at the top and bottom, so they do not overlap
            // hitRect or dangerRectD.
            dangerRectL = new Rectangle(collisionRect.X, collisionRect.Y + dangerL, dangerL, collisionRect.Height - 2 * dangerL);
            dangerRectR = new Rectangle((collisionRect.X + collisionRect.Width) - dangerL, collisionRect.Y + dangerL, dangerL, collisionRect.Height - 2 * dangerL);
            dangerRectD = new Rectangle(collisionRect.X, collisionRect.Y + collisionRect.Height - dangerL, collisionRect.Width, dangerL);

            // GV.NrOfPlayers decides whether one or both players are checked; no nearest-player
            // choice is made, unlike in E_BompFly.
            if (GV.NrOfPlayers == 1)
                CheckCollision(ref player[0],ref bulletParticle);                
            else
            {
               CheckCollision(ref player[0],ref bulletParticle);
               CheckCollision(ref player[1], ref bulletParticle);
            }
        }
        public override void Render(SpriteBatch spriteBatch)
        {
            aniPlayer.Render(spriteBatch);
        }
    }
}
