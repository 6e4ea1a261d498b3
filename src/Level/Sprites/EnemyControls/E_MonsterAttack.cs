/*
 * An enemy that steers toward the nearer living player on every update. It damps its velocity,
 * adds a pull toward that player and random jitter, then clamps the speed before moving. It fades
 * in over time but thins out while overlapping bricks. It checks collision only against the player
 * it chose.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using Robot_Platformer.Helpers;
using Robot_Platformer.Level.Sprites.BrickControls;
using Robot_Platformer.Level.Sprites.ParticleControls;
using Robot_Platformer.Level.Sprites.Players;
using Robot_Platformer.Helpers.Graphics;
using Robot_Platformer.Level.Sprites.BulletControls;
using Robot_Platformer.Level.Sprites.HeartControls;


namespace Robot_Platformer.Level.Sprites.EnemyControls
{
    public class E_MonsterAttack : EnemyAbstract
    {
        public E_MonsterAttack(EnemyType indexEnemy, Vector2 pos, Vector2 originPos, Rectangle collisionRect, float scale,
            float energi, int aniLength, float timeFrame, int replayLoopFrame,
            float speedReduction, float rotationHit, float pushStrength, float touchDamage)
            : base(indexEnemy, pos, originPos, collisionRect, scale, energi, aniLength, timeFrame, replayLoopFrame,
                speedReduction, rotationHit, pushStrength, touchDamage, false) { }

        //==========================================
        // PUBLIC
        //==========================================
        // load  aniPlayer
        public override void Load()
        {
            aniPlayer.Load();
        }
        // unload aniPlayer
        public override void Unload()
        {
            aniPlayer.Unload();
        }
        //  update aniPlayer
        public override void Update(ref BulletControl bulletControl, ref HeartControl itemAndGadjet, ref ParticleControl bulletParticle, ref PlayerControl[] player, ref BrickControl brickControl)
        {
            int closePlace;
            // closest Player
            if (GV.NrOfPlayers == 1) closePlace = 0;
            else
            {
                // A player with negative energy gets a huge distance, so the living player is
                // always chosen.
                float distP_0 = GV.p_energy[0] >= 0 ? (player[0].Pos - pos).Length() : 1000000000000000;
                float distP_1 = GV.p_energy[1] >= 0 ? (player[1].Pos - pos).Length() : 1000000000000000;

                // On a tie player 1 wins. This also covers both players dead, because both
                // distances are equal.
                closePlace = distP_0 < distP_1 ? 0 : 1;
            }
            Vector2 posDir = player[closePlace].Pos - pos;
            posDir.Normalize();

            // Dividing by 1.015 on each update is a drag. Without new input the velocity falls to
            // about 22% after 100 updates (1.015^100 ≈ 4.4).
            dir /= 1.015f;
            dir += posDir * speed +
               new Vector2(GM.random.Next(-100, 100) / 100000.0f, GM.random.Next(-100, 100) / 100000.0f);

            // When the chosen player is above and within one LevelSize horizontally, X gets a
            // further push of 1% along the current heading. The heading is normalized only when
            // non-zero, so a stopped enemy gets no push.
            if (player[closePlace].Pos.Y < pos.Y && pos.X < (player[closePlace].Pos.X + GV.LevelSize) && pos.X > (player[closePlace].Pos.X - GV.LevelSize))
            {

                Vector2 dirTemp = dir;
                if (dir.Length() != 0)
                {
                    dirTemp.Normalize(); dir.X += dirTemp.X * 0.01f;
                }
            }

            // A second jitter ten times wider than the first, up to ±0.01 per axis.
            dir += new Vector2(GM.random.Next(-1000, 1000) / 100000.0f, GM.random.Next(-1000, 1000) / 100000.0f);


            Color color = aniPlayer.StartColor;
            // Alpha climbs 2 per update until it reaches 254 or more. Inside a brick with alpha
            // above 100, the extra 4 gives a net loss of 2 per update, so it thins toward about
            // 100.
            if (color.A < 254)
                color.A += 2;
            if (brickControl.BrickColRect(GM.RectAddVector(collisionRect, pos)) && color.A > 100)
            {
                color.A -= 4;
            }
            aniPlayer.StartColor = color;

            float speedMax = dir.Length();

            // Speed is capped at 0.6, so one update moves at most 0.6 × 16.6 ≈ 10 units.
            if (speedMax > 0.6f)
            {
                dir.Normalize(); dir *= 0.6f;
            }
            pos += dir * 16.6f;
            aniPlayer.Update();

            CheckCollision(ref player[closePlace], ref bulletParticle);
        }
        //  render aniPlayer
        public override void Render(SpriteBatch spriteBatch)
        {
            aniPlayer.Render(spriteBatch);
        }

    }
}
