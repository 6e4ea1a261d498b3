/*
 * A static queue of text drawn for a single frame. AddText stores a string with a colour and a
 * position shifted by a fixed offset, and DrawText draws everything in one Begin/End pair and then
 * empties the queue. Load must run before AddText or Clear, because it creates the list.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Robot_Platformer.Menus
{
    struct FontStruct
    {
        public string text;
        public Vector2 place;
        public Color color;
        public FontStruct(string text, Vector2 place, Color color)
        {
            this.text = text; this.place = place; this.color = color;
        }
    }
    public static class TextWriter
    {
        /// <summary>
        /// A fixed offset added to every queued position.
        /// </summary>
        private static Vector2 screenSizeOver2;
        static SpriteFont Arial_14;
        public static int between = 25;

        static List<FontStruct> textToWrite;
        public static void Clear()
        {
            textToWrite.Clear();
        }

        public static void Load(Microsoft.Xna.Framework.Content.ContentManager content, Vector2 screenSize)
        {
            screenSizeOver2 = new Vector2(240, 250);
            Arial_14 = content.Load<SpriteFont>("FONT/Palace");
            textToWrite = new List<FontStruct>();
        }

        public static void UnLoad()
        {
            Arial_14 = null;
            textToWrite = null;
        }

        public static void DrawText(SpriteBatch spriteBatch)
        {
            // Without a loaded font, nothing is drawn and the queue is left as it is.
            if (Arial_14 != null)
            {
                spriteBatch.Begin();
                foreach (FontStruct fontStruct in textToWrite)
                {
                    spriteBatch.DrawString(Arial_14, fontStruct.text, fontStruct.place, fontStruct.color);
                }
                spriteBatch.End();
                // Emptying the queue after drawing means every AddText shows for one frame only,
                // so callers must queue their text again each frame.
                textToWrite.Clear();
            }
        }

        public static void AddText(string text, Vector2 place, Color color)
        {
            // For example, text added at (10,20) is drawn at (250,270).
            textToWrite.Add(new FontStruct(text, place + screenSizeOver2, color));
        }

    }
}
