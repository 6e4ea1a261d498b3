/*
 * A drawable projectile that carries its own velocity, damage and push strength; Update advances
 * it along that velocity once per call.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Robot_Platformer.Helpers.Graphics;

namespace Robot_Platformer.Level.Sprites.BulletControls
{
    public class Bullet : GraphicAbstract
    {
        #region Attributes

        private Vector2 dir;
        private float damage;
        private float pushStrength;

        #endregion

        #region Properties

        public Vector2 Dir
        {
            get { return dir; }
            set { dir = value; }
        }
        public float Damage
        {
            get { return damage; }
            set { damage = value; }
        }


        public float PushStrength
        {
            get { return pushStrength; }
            set { pushStrength = value; }
        }
        
        #endregion

        public Bullet(Vector2 pos, Vector2 dir, float rotation, Color color, float scale, float damage, float pushStrength)
            : base(pos, color, rotation, scale, SpriteEffects.None)
        {
            this.dir = dir;
            this.damage = damage;
            this.pushStrength = pushStrength;
        }

        public void Update()
        {
            // Each call moves the bullet 16.6 times its direction, so a dir of length 0.4 covers
            // about 6.64 units per update.
            pos += 16.6f * dir;
        }
    }
}
