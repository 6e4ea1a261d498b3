/*
 * An enemy that stays in place, playing its animation and testing contact with the players each
 * frame. It neither moves nor shoots. The bullet, item and brick controls passed to Update go
 * unused.
 */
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
    public class E_Wall_breakdown : EnemyAbstract
    {
        /// <summary>
        /// Forwards every argument to the base constructor, passing 0 for both boss animation
        /// frames and false for the last base parameter.
        /// </summary>
        public E_Wall_breakdown(EnemyType indexEnemy,
            Vector2 pos,
            Vector2 originPos,
            Rectangle collisionRect, float scale, 
            float energi, 
            int aniLength, 
            float timeFrame, 
            int replayLoopFrame,
            float pushStrength,
            float touchDamage):
            base(indexEnemy, 
            pos,
            originPos,
            collisionRect, scale,
            energi, 
            aniLength, 
            timeFrame, 
            replayLoopFrame, 
            0, //aniBoss jumpFrame
            0, //aniBoss hurtFrame
            pushStrength,
            touchDamage,
            false)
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


        /// <summary>
        /// Advances the animation, then hands player 0, and player 1 as well when there are two
        /// players, to the base class's CheckCollision. With more than two players, only the first
        /// two are tested.
        /// </summary>
        public override void Update(ref BulletControls.BulletControl bulletControl,
                           ref HeartControls.HeartControl itemAndGadjet,
                           ref ParticleControls.ParticleControl bulletParticle,
                           ref Players.PlayerControl[] player,
                           ref BrickControls.BrickControl brickControl)
        {
            aniPlayer.Update();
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

        /// <summary>
        /// Draw enemy with animation
        /// </summary>
        public override void Render(SpriteBatch spriteBatch)
        {
            aniPlayer.Render(spriteBatch);
        }


    }
}
