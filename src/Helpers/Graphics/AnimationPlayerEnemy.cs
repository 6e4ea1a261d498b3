/*
 * Plays a frame-by-frame enemy animation from a single-row sprite strip, moving to the next frame
 * each time GV.TotalGameTime passes a deadline set timeFrame ahead. The constructor and Update
 * both choose the cell size from the EnemyType, so the source rectangle always follows the current
 * frame. makeEnergiColor rebuilds the tint for each player from the start color. Load or SetFrame
 * should run before the first Update to set the deadline, and Render then draws the cell with the
 * position and tint of GV.currentPlayer.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Storage;
using Robot_Platformer.Helpers;

namespace Robot_Platformer.Helpers.Graphics
{
    public class AnimationPlayerEnemy : GraphicAbstract
    {
        #region Private variables

        private bool loop;
        protected Vector2 origin;
        private int aniLength;
        private int frame;
        private float timeFrame;
        /// <summary>
        /// Absolute game time after which Update advances a frame; it starts at 0, so without Load
        /// or SetFrame the first Update steps at once.
        /// </summary>
        private float nextTimeFrameShift;
        /// <summary>
        /// Frame a looping animation jumps to after wrapping, so frames below it are skipped on
        /// every later cycle.
        /// </summary>
        private int replayLoopFrame;
        /// <summary>
        /// Set by Update when a non-looping animation reaches its last frame; SetFrame clears it.
        /// </summary>
        private bool end = false;
        private EnemyType indexEnemy;
        private Rectangle sourceRectangle;
        #endregion

        #region Public variables

        public Color Color
        {
            get { return this.startColor; }
            set { this.startColor = value; }
        }

        public int AniLength
        {
            get { return this.aniLength; }
        }

        public bool Loop
        {
            get { return this.loop; }
            set { this.loop = value; }
        }

        public float TimeFrame
        {
            get { return this.timeFrame; }
            set { this.timeFrame = value; }
        }

        public int Frame
        {
            get { return frame; }
            set { frame = value; }
        }

        public Vector2 Origin
        {
            get { return origin; }
            set { origin = value; }
        }

        public bool EndLoop
        {
            get
            {
                return this.end;
            }

            set
            {
                this.end = value;
            }
        }

        public int ReplayLoopFrame
        {
            get { return this.replayLoopFrame; }
        }

        public EnemyType IndexEnemy
        {
            get { return this.indexEnemy; }
        }

        #endregion

        /// <summary>
        /// Creates a new AnimationPlayer.
        /// </summary>
        public AnimationPlayerEnemy(EnemyType indexEnemy, Vector2 pos, Color color, float rotation, Vector2 origin, float scale,
            SpriteEffects spriteEffect, int aniLength, int frame, float timeFrame, int replayLoopFrame, bool loop)
            : base(pos,color,rotation,scale,spriteEffect)
        {
            this.aniLength = aniLength;
            this.frame = frame;
            this.timeFrame = timeFrame;
            this.replayLoopFrame = replayLoopFrame;
            this.loop = loop;
            this.indexEnemy = indexEnemy;
            this.origin = origin;
            // Each frame is one cell in a single row, so the X offset is the cell width times the
            // frame; for WALL_BREAK, frame 3 gives the 256x64 cell at X 768.
            switch (indexEnemy)
            {
                case EnemyType.WALL_BREAK:
                    this.sourceRectangle = new Rectangle(256 * frame, 0, 256, 64);
                    break;
                case EnemyType.WALL_ATTACK_DOWN:
                    this.sourceRectangle = new Rectangle(64 * frame, 0, 64, 256);
                    break;
                case EnemyType.ROBOT_HIDE_ATTACK:
                    this.sourceRectangle = new Rectangle(128 * frame, 0, 128, 64);
                    break;
                default: 
                    this.sourceRectangle = new Rectangle(128 * frame, 0, 128, 128);
                break;
            }
        }

        /// <summary>
        /// Restarts timing from now and clears EndLoop, so a finished non-looping animation can
        /// play again; the source rectangle follows the new frame only on the next Update.
        /// </summary>
        public void SetFrame(int frameValue)
        {
            setTimeFrameShift();
            EndLoop = false;
            this.frame = frameValue;
        }

        public void Load()
        {
            setTimeFrameShift();
        }

        public void Unload()
        {

        }

        /// <summary>
        /// Steps at most one frame per call. With aniLength 6 and replayLoopFrame 2, frame 5
        /// becomes 6, wraps to 0 and is moved to 2 when looping; without looping it is set back to
        /// 5 and end becomes true.
        /// </summary>
        public void Update()
        {
            if (this.nextTimeFrameShift < GV.TotalGameTime)
            {
                setTimeFrameShift();
                this.frame += 1;

                this.end = (this.loop == false && this.frame == this.aniLength);
                // Returning here leaves the tint and source rectangle unchanged for this call.
                if (this.end) { this.frame -= 1; return; }

                // aniLength must be positive for this modulo.
                this.frame %= this.aniLength;
                if (this.frame == 0) this.frame += this.replayLoopFrame;

            }

            makeEnergiColor();
            switch (indexEnemy)
            {
                case EnemyType.WALL_BREAK:
                    this.sourceRectangle = new Rectangle(256 * frame, 0, 256, 64);
                    break;
                case EnemyType.WALL_ATTACK_DOWN:
                    this.sourceRectangle = new Rectangle(64 * frame, 0, 64, 256);
                    break;
                case EnemyType.ROBOT_HIDE_ATTACK:
                    this.sourceRectangle = new Rectangle(128 * frame, 0, 128, 64);
                    break;
                default:
                    this.sourceRectangle = new Rectangle(128 * frame, 0, 128, 128);
                    break;
            }
        }

        /// <summary>
        /// Recomputes the tint for every active player from startColor, so a change made through
        /// Color shows up on the next Update.
        /// </summary>
        public void makeEnergiColor()
        {
            for (int i = 0; i < GV.NrOfPlayers; i++)
            {
                this.energyColor[i]=GM.MakeEnergyColor(this.startColor, i);
            }
        }

        private void setTimeFrameShift()
        {
            this.nextTimeFrameShift = GV.TotalGameTime + this.timeFrame;
        }

        public void Render(SpriteBatch spriteBatch)
        {
            // The texture is picked using the EnemyType value as an index, and the position and
            // tint are the ones stored for the player whose view is being drawn.
            spriteBatch.Draw(GT.enemyTex[(int)this.indexEnemy], this.DrawPos[GV.currentPlayer], this.sourceRectangle,
                this.energyColor[GV.currentPlayer], this.rotation, this.origin, this.scale, this.spriteEffect, 0);
        }
    }
}
