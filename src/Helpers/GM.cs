/*
 * Static helpers shared across the game: one Random that Init creates, rectangle offset and
 * point-in-rectangle tests, colour scaling by a player's energy, and loading numbered texture
 * frames through a ContentManager. Init must run before MakeClearColor or any caller that draws
 * from random.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;        // has to be added bye hand

namespace Robot_Platformer.Helpers
{
    static class GM
    {
        public static Random random;

        public static void Init()
        {

            random = new Random();

        }
        /// ////////////////////////////////////////////////////// vector methods
        /// <summary>
        /// Moves the rectangle by the position
        /// </summary>
        public static Rectangle RectAddVector(Rectangle rec, Vector2 pos)
        {
            // The casts truncate toward zero, so an offset of (2.9, -1.7) moves the rectangle by
            // (2, -1). Rectangle is a struct, so the caller's copy stays where it was and the
            // moved copy is returned.
            rec.X += (int)pos.X;
            rec.Y += (int)pos.Y;
            return rec;
        }
        /// <summary>
        /// Kollar om punkten är innuti rektangeln
        /// </summary>
        public static bool RectColPoint(Vector2 position, Rectangle rect)
        {
            // The comparisons are strict, so a point lying exactly on any edge, including Right (X
            // + Width) and Bottom, counts as outside.
            if (position.X > rect.Left && position.Y > rect.Top &&
               position.X < rect.Right && position.Y < rect.Bottom)
            {
                return true;
            }
            return false;
        }


        /////////////////////////////////////////////////////// Color methods

        public static Color MakeEnergyColor(Color color,int playerNr)
        {
            // The player's energy over 255 becomes a brightness factor. For example, energy 128
            // gives about 0.5 and halves each RGB channel while alpha is kept. Energy of 0 or
            // below returns opaque black.
            float v = GV.p_energy[playerNr] / 255f;
            if (v > 0)
                return new Color(color.ToVector3() * v) { A = color.A};
            return Color.Black;
        }
        /// <summary>
        /// Just make a clear color 
        /// </summary>
        public static Color MakeClearColor()
        {

            // The remainder 0–7 picks one of eight fixed colours.
            switch (random.Next(100000) % 8)
            {
                case 0: return new Color(223, 73, 23);
                case 1: return new Color(163, 83, 24);
                case 2: return new Color(232, 146, 23);
                case 3: return new Color(127, 133, 59);
                case 4: return new Color(59, 89, 133);
                case 5: return new Color(13, 59, 59);
                case 6: return new Color(133, 59, 129);
                case 7: return new Color(167, 181, 48);
            }
            return new Color(1, 1, 1);
        }
        public static void LoadTex(string names, int aniLength, ref Texture2D[] tex,ContentManager content)
        {
            // The array passed by ref is replaced by one with aniLength slots, and frame j goes
            // into slot j-1. Each name overwrites as many trailing characters of names as j has
            // digits: with "run00", j=3 gives "run03" and j=12 gives "run12".
            tex = new Texture2D[aniLength];
            for (int j = 1; j < aniLength + 1; j++)
            {
                string nr = j.ToString();
                int removeLenth = names.Length - nr.Length;
                string name = names.Remove(removeLenth, nr.Length);
                name += nr;

                tex[j - 1] = content.Load<Texture2D>(name);
            }
        }
        
    }
}
