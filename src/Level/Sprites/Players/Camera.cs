/*
 * Tracks a point that eases toward a followed position and exposes it as the top-left corner of a
 * screen-sized view.
 */
using Microsoft.Xna.Framework;
using Robot_Platformer.Helpers;

namespace Robot_Platformer.Level.Sprites.Players
{
    class Camera
    {
        private Vector2 pos;
        private Vector2 prepos;
        private Vector2 currentPos;

       
        public Vector2 Pos
        {
            get { return pos - GV.ScreenSize/2; }
            set { pos = value; }
        }

        public Camera(Vector2 pos)
        {
            this.currentPos = this.prepos = this.pos = pos;
        }

        public void Update(Vector2 followPos, Vector2 followPicSide)
        {
            prepos = pos;

            // Each update closes 1/16.6 of the gap, so a 166-unit gap shrinks by 10.
            pos += (followPos - prepos) / 16.6f;
        }
    }
}
