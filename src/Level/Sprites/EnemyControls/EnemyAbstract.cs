/*
 * Base for enemies: holds position, energy, an enemy animation player and a set of collision
 * rectangles derived once from a scaled collision box. Subclasses implement Load, Update, Render
 * and Unload, and call CheckCollision to resolve touches with a player. A player overlapping the
 * left, right or bottom strip takes damage and is pushed away, while touching only the top strip
 * damages the enemy and bounces the player.
 */
using System.Linq;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

using Robot_Platformer.Helpers;
using Robot_Platformer.Helpers.Graphics;

using Robot_Platformer.Level.Sprites.BulletControls;
using Robot_Platformer.Level.Sprites.ParticleControls;
using Robot_Platformer.Level.Sprites.HeartControls;
using Robot_Platformer.Level.Sprites.Players;
using Robot_Platformer.Level.Sprites.BrickControls;

namespace Robot_Platformer.Level.Sprites.EnemyControls
{
    public abstract class EnemyAbstract
    {
        protected Vector2 pos;
        protected Vector2 dir;
        protected AnimationPlayerEnemy aniPlayer;
        protected float energi;

        protected float nextTimeShift = 0;

        protected Rectangle originalColRect;
        protected Rectangle collisionRect, hitRect, dangerRectL, dangerRectR, dangerRectD;

        protected float timeAdd = 0;

        protected float speed;
        protected float rotationHit;
        protected float pushStrength;
        protected float touchDamage;

        protected bool sheild;

        public abstract void Load();

        public abstract void Unload();

        public abstract void Update(ref BulletControl bulletControl, ref HeartControl itemAndGadjet, ref ParticleControl bulletParticle, ref PlayerControl[] player, ref BrickControl brickControl);

        public abstract void Render(SpriteBatch spriteBatch);


        public Vector2 Pos { get { return this.pos; } set { this.pos = value; } }
        public float Energy { get { return this.energi; } set { this.energi = value; } }
        public Rectangle CollisionRect { get { return this.collisionRect; } set { this.collisionRect = value; } }
        public bool Sheild { get { return this.sheild; } set { this.sheild = value; } }
        public AnimationPlayerEnemy AniPlayer { get { return this.aniPlayer; } set { this.aniPlayer = value; } }

        public EnemyAbstract(EnemyType indexEnemy, Vector2 pos, Vector2 originPos, Rectangle collisionRect, float scale, float energi, int aniLength, float timeFrame, int replayLoopFrame, float speed, float rotationHit, float pushStrength, float touchDamage, bool shield)
        {
            this.pos = pos;
            this.energi = energi;
            this.aniPlayer = new AnimationPlayerEnemy(indexEnemy, pos, Color.White, 0, originPos, scale, SpriteEffects.None, aniLength, GM.random.Next(aniLength), timeFrame, replayLoopFrame, true);

            this.dir = Vector2.Zero;
            this.sheild = shield;

            int heightHitNDangerRect = 15;


            // originalColRect keeps the unscaled box; the scaled copy below is what all the other
            // rectangles are built from.
            this.originalColRect = new Rectangle(collisionRect.X, collisionRect.Y, collisionRect.Width, collisionRect.Height);
            // Scaling the corner through a scale matrix multiplies X and Y by scale, and width and
            // height are multiplied too, so box (10,20,40,60) with scale 2 becomes (20,40,80,120);
            // the int casts drop fractions.
            Vector2 p = Vector2.Transform(new Vector2(collisionRect.X, collisionRect.Y), Matrix.CreateScale(scale));
            this.collisionRect = new Rectangle((int)p.X, (int)p.Y, (int)(collisionRect.Width * scale), (int)(collisionRect.Height * scale));
            // With that example box and the 15-pixel band, hitRect is the top strip (20,40,80,15),
            // dangerRectL the left strip (20,55,15,90), dangerRectR the right strip (85,55,15,90)
            // and dangerRectD the bottom strip (20,145,80,15). The side strips leave out 15 pixels
            // at top and bottom, so a box shorter than 30 gives them zero or negative height. All
            // are stored without the enemy position, which CheckCollision pairs with this.pos
            // before testing.
            this.hitRect = new Rectangle(this.collisionRect.X, this.collisionRect.Y, this.collisionRect.Width, heightHitNDangerRect);
            this.dangerRectL = new Rectangle(this.collisionRect.X, this.collisionRect.Y + heightHitNDangerRect, heightHitNDangerRect, this.collisionRect.Height - 2 * heightHitNDangerRect);
            this.dangerRectR = new Rectangle(this.collisionRect.X + this.collisionRect.Width - heightHitNDangerRect, this.collisionRect.Y + heightHitNDangerRect, heightHitNDangerRect, this.collisionRect.Height - 2 * heightHitNDangerRect);
            this.dangerRectD = new Rectangle(this.collisionRect.X, this.collisionRect.Y + this.collisionRect.Height - heightHitNDangerRect, this.collisionRect.Width, heightHitNDangerRect);

            this.speed = speed;
            this.rotationHit = rotationHit;
            this.pushStrength = pushStrength;
            this.touchDamage = touchDamage;
        }

        /// <summary>
        /// Returns true when the player touched any damaging strip during this call; a stomp alone
        /// returns false. Nothing is tested while the player's entry in GV.p_energy is negative,
        /// but the rotation easing at the end runs on every call, stepping 0.002 toward zero, so a
        /// rotationHit of 0.1 straightens out in 50 calls.
        /// </summary>
        protected bool CheckCollision(ref PlayerControl player, ref ParticleControl bulletParticle)
        {
            bool endedOn = false;

            // Calculate the push...
            if (GV.p_energy[player.PlayerNr] >= 0.0f)
            {
                // Set by any side or bottom touch and blocks the stomp test below, so overlapping
                // a damaging strip and the top strip in the same call counts only as damage.
                bool readyForMurder = false;

                // Load the different collision rect.
                Rectangle hitArea;
                // Each strip is tested on its own, so a player overlapping two strips in one call
                // takes touchDamage twice and receives both pushes.
                Rectangle colRect = GM.RectAddVector(dangerRectL, this.pos);
                // Check collisionrect
                if (colRect.Intersects(GM.RectAddVector(player.Col, player.Pos)))
                {
                    endedOn = true;

                    this.aniPlayer.Rotation = GM.random.Next(100) < 50 ? this.rotationHit : -this.rotationHit;
                    // A negative X push sends the player away from the enemy's left side; the
                    // false flag marks a damaging push, while the stomp below passes true.
                    player.PushHead(new Vector2(-pushStrength, 0.0f), false);
                    
                    readyForMurder = true;
                    GV.p_energy[player.PlayerNr] -= touchDamage;
                    player.PickedUpEnergy = false;
                    SoundControl.AddSound(soundType.HIT);

                    hitArea = Rectangle.Union(colRect, GM.RectAddVector(player.Col, player.Pos));
                    bulletParticle.AddParticle(particleType.EXPLOSION_HIT, new Vector2(GM.random.Next(hitArea.Left, hitArea.Right), GM.random.Next(hitArea.Top, hitArea.Bottom)));
                }

                colRect = GM.RectAddVector(dangerRectR, this.pos);
                // Check collisionrect
                if (colRect.Intersects(GM.RectAddVector(player.Col, player.Pos)))
                {
                    endedOn = true;
                    
                    this.aniPlayer.Rotation = GM.random.Next(100) < 50 ? this.rotationHit : -this.rotationHit;
                    player.PushHead(new Vector2(pushStrength, 0.0f), false);
                    
                    readyForMurder = true;
                    GV.p_energy[player.PlayerNr] -= touchDamage;
                    player.PickedUpEnergy = false;
                    SoundControl.AddSound(soundType.HIT);
                    
                    hitArea = Rectangle.Union(colRect, GM.RectAddVector(player.Col, player.Pos));
                    // Unlike the other strips, the particle spot is kept to the middle half of the
                    // union: with a 40-pixel-wide union it lands between Left+10 and Right-10.
                    bulletParticle.AddParticle(particleType.EXPLOSION_HIT, new Vector2(GM.random.Next(hitArea.Left + (hitArea.Width / 4), hitArea.Right - (hitArea.Width / 4)), GM.random.Next(hitArea.Top + (hitArea.Height / 4), hitArea.Bottom - (hitArea.Height / 4)))); 
                }

                colRect = GM.RectAddVector(dangerRectD, this.pos);
                // Check collisionrect
                if (colRect.Intersects(GM.RectAddVector(player.Col, player.Pos)))
                {
                    endedOn = true;
                    
                    this.aniPlayer.Rotation = GM.random.Next(100) < 50 ? this.rotationHit : -this.rotationHit;
                    // Positive Y pushes the player downward, away from the bottom strip.
                    player.PushHead(new Vector2(0.0f, pushStrength), false);
                    
                    readyForMurder = true;
                    GV.p_energy[player.PlayerNr] -= touchDamage;
                    player.PickedUpEnergy = false;
                    SoundControl.AddSound(soundType.HIT);

                    hitArea = Rectangle.Union(colRect, GM.RectAddVector(player.Col, player.Pos));
                    bulletParticle.AddParticle(particleType.EXPLOSION_HIT, new Vector2(GM.random.Next(hitArea.Left, hitArea.Right), GM.random.Next(hitArea.Top, hitArea.Bottom)));
                }
    
                colRect = GM.RectAddVector(this.hitRect, this.pos);
                // /////////////////////
                // Hit the enemy hard
                // ///////////////////// 
                if (!readyForMurder && colRect.Intersects(GM.RectAddVector(player.Col, player.Pos)))
                {
                    // Nothing here limits a stomp to once per landing: every call that still finds
                    // the player on the top strip repeats this block and removes P_jumpPower
                    // again.
                    this.dir.Y += 0.5f;

                    hitArea = GM.RectAddVector(this.collisionRect, this.pos);
                    bulletParticle.AddParticle(particleType.EXPLOSION_HIT, new Vector2(GM.random.Next(hitArea.Left, hitArea.Right), GM.random.Next(hitArea.Top, hitArea.Bottom)));
                    player.EnemyKilled = true;
                    player.PushHead(new Vector2(0, player.P_pushJump), true);
                    this.energi -= player.P_jumpPower;
                    SoundControl.AddSound(soundType.SMALL_EXPLOSION);
                }
            }

            // Make the enemy free from the tunnelvision :)
            if (aniPlayer.Rotation > 0.0f)
                aniPlayer.Rotation -= 0.002f;
            else
                if (aniPlayer.Rotation < 0.0f)
                    aniPlayer.Rotation += 0.002f;

            return endedOn;
        }
    }
}
