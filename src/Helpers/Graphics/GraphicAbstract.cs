/*
 * Holds the shared drawing state for sprites: one world position plus, for each player, a draw
 * position and a color, together with rotation, scale and flip. Subclasses read and write these
 * fields directly or through the matching properties.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Robot_Platformer.Helpers.Graphics
{
    public abstract class GraphicAbstract
    {
        protected Vector2 pos;
        protected Vector2[] drawPos;
        protected Color startColor;
        protected Color[] energyColor;
        protected float rotation;
        protected float scale;
        protected SpriteEffects spriteEffect;

        public Vector2 Pos { get { return pos; } set { pos = value; } }
        public Vector2[] DrawPos { get { return drawPos; } set { drawPos = value; } }
        public Color StartColor { get { return startColor; } set { startColor = value; } }
        public Color[] EnergyColor { get { return energyColor; } set { energyColor = value; } }
        public float Rotation { get { return rotation; } set { rotation = value; } }
        public float Scale { get { return scale; } set { scale = value; } }
        public SpriteEffects SpriteEffect { get { return spriteEffect; } set { spriteEffect = value; } }

        public GraphicAbstract(Vector2 pos, Color color, float rotation, float scale, SpriteEffects spriteEffect)
        {
            this.startColor = color;
            this.rotation = rotation;
            this.scale = scale;
            this.spriteEffect = spriteEffect;
            this.pos = pos;

            // Both per-player arrays are sized from GV.NrOfPlayers at construction and are not
            // resized later, so the player count must be set before any instance is built. Each
            // energyColor starts as the given color and each drawPos as the zero vector.
            energyColor = new Color[GV.NrOfPlayers];
            drawPos = new Vector2[GV.NrOfPlayers];
            for(int i = 0; i < GV.NrOfPlayers; i++)
            {
                drawPos[i] = new Vector2();
                energyColor[i] = color;
            }
        }
    }
}
