/*
 * Holds the level's tile grid, the AIR_UP tile positions and up to four moving platforms, and runs
 * their per-frame update, drawing and collision queries. For each player, Update works out a
 * window of tile indices around that player's camera, refreshes draw positions and tile state
 * inside it, and stores the window in the i_ fields. RenderBack and RenderFront read the window
 * for GV.currentPlayer, so they only draw what the last Update measured. BrickColPoint,
 * BrickColRect and BrickColRects each build their own small window around the queried position.
 * BrickColRects also pushes the caller's position out of solid tiles and platforms.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Robot_Platformer.Helpers;

using Robot_Platformer.Level.Sprites.Players;
using Robot_Platformer.Level.Sprites.ParticleControls;

namespace Robot_Platformer.Level.Sprites.BrickControls
{
    public class BrickControl
    {
        /// <summary>
        /// Indexed [x][y]: sizeX columns of sizeY tiles each. The clamping code takes the column
        /// length from column 0, so every column is expected to be that long.
        /// </summary>
        private Brick[][] bricks;
        /// <summary>
        /// Grid coordinates of AIR_UP tiles. Update refreshes these tiles every frame against the
        /// first player, whether or not a camera shows them.
        /// </summary>
        private List<Point> airUpPlaces;
        /// <summary>
        /// Fixed four slots. A null slot is empty, and every loop over this array skips it.
        /// </summary>
        private MovingBrick[] movingBricks;
        /// <summary>
        /// Margin in tiles added to each side of the visible window. It is computed at
        /// construction, so GV.ScreenSize and GV.LevelSize must be set before then. Example with a
        /// 1280x720 screen and GV.LevelSize 64: (640/64 + 2, 360/64 + 2) = (12, 7.625).
        /// </summary>
        private Vector2 step = (GV.ScreenSize/2)/GV.LevelSize+Vector2.One*2;
        /// <summary>
        /// Per-player visible window in tile indices, start inclusive and end exclusive. Update
        /// writes it and the render methods read it. It is all zero until the first Update, so
        /// nothing is drawn from the grid before then.
        /// </summary>
        private int[] i_startX;
        private int[] i_startY;
        private int[] i_endX;
        private int[] i_endY;

        public Brick[][] Bricks
        {
            set { bricks = value; }
            get { return bricks; }
        }
        public List<Point> AirUpPlaces
        {
            set { airUpPlaces = value; }
            get { return airUpPlaces; }
        }
        public MovingBrick[] MovingBricks
        {
            set { movingBricks = value; }
            get { return movingBricks; }
        }
        
        public BrickControl(int sizeX, int sizeY)
        {

            // Cells start null, so every cell must hold a Brick before Update, the render methods
            // or any query reads its Type.
            bricks = new Brick[sizeX][];

            for (int i = 0; i < sizeX; i++)
                bricks[i] = new Brick[sizeY];

            airUpPlaces = new List<Point>();

            movingBricks = new MovingBrick[4];
            for (int i = 0; i < movingBricks.Length; i++)
                movingBricks[i] = null;

            // One window slot per player, sized from GV.NrOfPlayers when the object is built.
            i_startX = new int[GV.NrOfPlayers];
            i_startY = new int[GV.NrOfPlayers];
            i_endX = new int[GV.NrOfPlayers];
            i_endY = new int[GV.NrOfPlayers];
        }

        /// <summary>
        /// player must hold at least GV.NrOfPlayers entries. player[0] also drives the AIR_UP and
        /// moving-platform updates.
        /// </summary>
        public void Update(ref PlayerControl[] player, ref ParticleControl particleControl) 
        {
            // AIR_UP tiles are updated only here, once per frame against player[0]. The per-player
            // switch below leaves out their Update.
            for (int i = 0; i < airUpPlaces.Count; i++)
                bricks[airUpPlaces[i].X][airUpPlaces[i].Y].Update(ref player[0]);


            for (int s = 0; s < GV.NrOfPlayers; s++)
            {
                // The window centres on the tile under the middle of the screen. Example with
                // CameraPos.X 0, screen width 1280, GV.LevelSize 64 and step.X 12: start = 640/64
                // - 12 = -2, clamped to 0; end = (640 + 64)/64 + 12 = 23, so columns 0 to 22 are
                // visited.
                i_startX[s] = (int)((player[s].CameraPos.X + GV.ScreenSize.X / 2) / GV.LevelSize - step.X);
                i_startY[s] = (int)((player[s].CameraPos.Y + GV.ScreenSize.Y / 2) / GV.LevelSize - step.Y);
                i_endX[s] = (int)((player[s].CameraPos.X + GV.ScreenSize.X / 2 + GV.LevelSize) / GV.LevelSize + step.X);
                i_endY[s] = (int)((player[s].CameraPos.Y + GV.ScreenSize.Y / 2 + GV.LevelSize) / GV.LevelSize + step.Y); 

                i_startX[s] = Math.Max(0, i_startX[s]);
                i_startY[s] = Math.Max(0, i_startY[s]);

                // The end is clamped to Length - 1 and the loops exclude the end, so the grid's
                // last column and last row are never visited here.
                i_endX[s] = Math.Min(bricks.Length - 1, i_endX[s]);
                i_endY[s] = Math.Min(bricks[0].Length - 1, i_endY[s]);
                     
                
                // A tile inside several players' windows is handled once for each of those
                // players.
                for (int x = i_startX[s]; x < i_endX[s]; x++)
                    for (int y = i_startY[s]; y < i_endY[s]; y++)                        
                        switch (bricks[x][y].Type)
                        {
                            //energy brick - Uppdateras inte
                            case (int)brickType.AIR_UP:
                            case (int)brickType.LIGHTNING:
                                // AIR_UP and LIGHTNING only get a draw position. AIR_UP state
                                // comes from the loop above, and LIGHTNING is not updated at all.
                                bricks[x][y].DrawPos[s] = bricks[x][y].Pos - player[s].CameraPos;
                                break;
                            // Each visible FIRE tile has a 15 in 100 chance, per frame and per
                            // viewing player, of spawning a fire particle at a random point at
                            // least 10 pixels inside its Rect. Random.Next throws when the lower
                            // bound exceeds the upper, so such tiles need a Rect at least 20
                            // pixels wide and tall.
                            case (int)brickType.FIRE:
                                bricks[x][y].DrawPos[s] = bricks[x][y].Pos - player[s].CameraPos;
                                                      
                                //fire particles
                                if (GM.random.Next(100) < 15)
                                    particleControl.AddParticle(particleType.EXPLOSION_FIRE,
                                        new Vector2(GM.random.Next(bricks[x][y].Rect.Left + 10, bricks[x][y].Rect.Right - 10),
                                        GM.random.Next(bricks[x][y].Rect.Top + 10, bricks[x][y].Rect.Bottom - 10)));
                                break;
                            // Every other type, NONE included, gets Update with this player before
                            // its draw position is set.
                            default:
                                bricks[x][y].Update(ref player[s]);
                                bricks[x][y].DrawPos[s] = bricks[x][y].Pos - player[s].CameraPos;
                                break;
                        }

                // This loop sits inside the player loop, but the s == 0 check keeps platform
                // Update to one call per frame. The draw position is still set for every player.
                for (int i = 0; i < movingBricks.Length; i++)
                    if (movingBricks[i] != null)
                    {
                        //energin uppdateras för första spelaren, de andra är planets brickor - men enbart om planet är aktiverad
                        if (s == 0)
                            movingBricks[i].Update(ref player[s]);

                        //Vilken spelare som ska rita ut planet
                        movingBricks[i].DrawPos[s] = movingBricks[i].Pos - player[s].CameraPos;
                    }

            }
        }


        /// <summary>
        /// Draws the back layer for GV.currentPlayer inside the window the last Update stored,
        /// using frame 0 of each texture.
        /// </summary>
        public void RenderBack(SpriteBatch spriteBatch)
        {
            // LIGHTNING tiles are drawn first, in their own pass, so every other back tile lands on
            // top of them.
            for (int x = i_startX[GV.currentPlayer]; x < i_endX[GV.currentPlayer]; x++)
                for (int y = i_startY[GV.currentPlayer]; y < i_endY[GV.currentPlayer]; y++)
                    if (bricks[x][y].Type == (int)brickType.LIGHTNING)
                        spriteBatch.Draw(GT.AnimationTex[(int)aTex.lightning][0], bricks[x][y].DrawPos[GV.currentPlayer],
                            null, Color.White, 0, new Vector2(32), 1, 0, 0);

            // This pass skips column 0 and row 0, which the lightning pass does not. It also skips
            // tiles whose AnimationIndexBack is -1.
            for (int x = i_startX[GV.currentPlayer]; x < i_endX[GV.currentPlayer]; x++)
                for (int y = i_startY[GV.currentPlayer]; y < i_endY[GV.currentPlayer]; y++)
                    if (x > 0 && y > 0 && bricks[x][y].AnimationIndexBack != -1)
                    {
                        // AIR_UP, LIGHTNING and FIRE have no player-tinted back image, so they are
                        // skipped in this pass.
                        switch (bricks[x][y].Type)
                        {
                            case (int)brickType.AIR_UP:
                            case (int)brickType.LIGHTNING:
                            // continue leaves the switch and goes on to the next y of the
                            // enclosing loop.
                            case (int)brickType.FIRE:        continue;
                        }

                        // Each remaining tile draws the bricks texture, tinted with its colour for
                        // the current player and turned by RotationBack about (32, 32).
                        spriteBatch.Draw(GT.AnimationTex[(int)aTex.bricks][0], bricks[x][y].DrawPos[GV.currentPlayer],
                            null, bricks[x][y].EnergyColor[GV.currentPlayer], bricks[x][y].RotationBack, new Vector2(32, 32), 1, 0, 0);
                    }
        }

        /// <summary>
        /// Meant to follow RenderBack: it lays the front layer over the same window, then draws the
        /// moving platforms.
        /// </summary>
        public void RenderFront(SpriteBatch spriteBatch)
        {
            for(int x = i_startX[GV.currentPlayer]; x < i_endX[GV.currentPlayer]; x++)
                for (int y = i_startY[GV.currentPlayer]; y < i_endY[GV.currentPlayer];  y++)
                    if (x > 0 && y > 0 && bricks[x][y].AnimationIndex != -1)
                    {
                        Color brickedColor;
                        switch (bricks[x][y].Type)
                        {
                            //energy brick - inte spelarspecifik
                            case (int)brickType.LIGHTNING:
                            case (int)brickType.FIRE:                    continue;
                            // AIR_UP shows a different frame for the first player than for the
                            // others, and is tinted with StartColor rather than a per-player
                            // color.
                            case (int)brickType.AIR_UP:                    if(GV.currentPlayer == 0)
                                                            spriteBatch.Draw(GT.inAirTex[bricks[x][y].FrameIndex], bricks[x][y].DrawPos[GV.currentPlayer],
                                                                null, bricks[x][y].StartColor, 0, new Vector2(64), 1, 0, 0);        // airbrick down    //inte spelarspecifik
                                                        else
                                                            spriteBatch.Draw(GT.inAirTex[bricks[x][y].FrameIndexBack], bricks[x][y].DrawPos[GV.currentPlayer],//inte spelarspecifik
                                                                null, bricks[x][y].StartColor, 0, new Vector2(64), 1, 0, 0);        //inte spelarspecifik
                                                        // continue moves to the next tile, so AIR_UP never
                                                        // reaches the tinted draw below.
                                                        continue;                          
                        }
                        // Other tiles draw the bricks texture a second time, in the current
                        // player's colour but with alpha set to 150 of 255, over the back pass.
                        brickedColor = bricks[x][y].EnergyColor[GV.currentPlayer];
                        brickedColor.A = 150;
                        spriteBatch.Draw(GT.AnimationTex[(int)aTex.bricks][0], bricks[x][y].DrawPos[GV.currentPlayer],
                            null, brickedColor, bricks[x][y].RotationBack, new Vector2(32, 32), 1, 0, 0);
                    }

            // Platforms are drawn last, with one EnergyColor shared by all players and no
            // rotation. Only their draw position differs per player.
            for (int i = 0; i < movingBricks.Length; i++)
                if (movingBricks[i] != null)
                    spriteBatch.Draw(GT.AnimationTex[(int)aTex.bricks][0], movingBricks[i].DrawPos[GV.currentPlayer],
                        null, movingBricks[i].EnergyColor, 0, new Vector2(32, 32), 1, 0, 0);
        }


        /// <summary>
        /// Returns the type of the first tile whose rectangle holds the point, or -1 if none does.
        /// NONE tiles are ignored, and scanning order decides which tile wins where tiles
        /// overlap.
        /// </summary>
        public int BrickColPoint(Vector2 position)
        {
            // The window reaches GV.BrickPointStep tiles past the point on each side. The start is
            // clamped to 1, so column 0 and row 0 are never tested. The end is exclusive and at
            // most Length - 1.
            int startX = (int)(position.X / GV.LevelSize - GV.BrickPointStep);
            int startY = (int)(position.Y / GV.LevelSize - GV.BrickPointStep);
            int endX = (int)((position.X + GV.LevelSize) / GV.LevelSize + GV.BrickPointStep);
            int endY = (int)((position.Y + GV.LevelSize) / GV.LevelSize + GV.BrickPointStep);

            startX = Math.Max(1, startX);
            startY = Math.Max(1, startY);

            endX = Math.Min(bricks.Length - 1, endX);
            endY = Math.Min(bricks[0].Length - 1, endY);

            for (int x = startX; x < endX; x++)
                for (int y = startY; y < endY; y++)
                    if (bricks[x][y].Type != (int)brickType.NONE && position.X > bricks[x][y].Rect.Left && position.Y > bricks[x][y].Rect.Top &&
                        position.X <= bricks[x][y].Rect.Right && position.Y <= bricks[x][y].Rect.Bottom)
                        return bricks[x][y].Type;
            return -1;
        }

        /// <summary>
        /// True if the box touches any tile except FIRE and NONE; fire tiles are passable here
        /// even though BrickColRects reports them.
        /// </summary>
        public bool BrickColRect(Rectangle collision)
        {
            // The box's corners become tile indices, widened by GV.BrickRectStep, and are clamped
            // the same way as in BrickColPoint.
            int startX = (int)((float)collision.X / GV.LevelSize - GV.BrickRectStep);
            int startY = (int)((float)collision.Y / GV.LevelSize - GV.BrickRectStep);
            int endX = (int)((float)(collision.X + collision.Width) / GV.LevelSize + GV.BrickRectStep);
            int endY = (int)((float)(collision.Y + collision.Height) / GV.LevelSize + GV.BrickRectStep);

            startX = Math.Max(1, startX);
            startY = Math.Max(1, startY);

            endX = Math.Min(bricks.Length - 1, endX);
            endY = Math.Min(bricks[0].Length - 1, endY);

            for (int x = startX; x < endX; x++)
                for (int y = startY; y < endY; y++)
                    if (bricks[x][y].Type != (int)brickType.NONE && bricks[x][y].Type != (int)brickType.FIRE &&
                        collision.Intersects(bricks[x][y].Rect))
                        return true;
            return false;
        }

        /// <summary>
        /// Pushes pos out of the tiles and moving platforms the box touches and returns one marker
        /// per contact. Marker types LEFT, RIGHT, UP and DOWN stand for pushes by LEFT, RIGHT, UP
        /// and DOWN. AIR_UP, LIGHTNING and FIRE come back with the overlap area as Rect. pos may be
        /// written several times, and the last contact decides the outcome.
        /// </summary>
        public List<Brick> BrickColRects(Rectangle collision, ref Vector2 pos, float LEFT, float RIGHT, float UP, float DOWN, bool spacePressed) // För pistolen
        {
            // The search window is fixed at three tiles beyond the box on every side and is
            // clamped like the other queries.
            int startX = (int)((float)collision.X / GV.LevelSize - 3);
            int startY = (int)((float)collision.Y / GV.LevelSize - 3);
            int endX = (int)((float)(collision.X + collision.Width) / GV.LevelSize + 3);
            int endY = (int)((float)(collision.Y + collision.Height) / GV.LevelSize + 3);

            startX = Math.Max(1, startX);
            startY = Math.Max(1, startY);

            endX = Math.Min(bricks.Length - 1, endX);
            endY = Math.Min(bricks[0].Length - 1, endY);

            List<Brick> results = new List<Brick>();

            for (int x = startX; x < endX; x++)
                for (int y = startY; y < endY; y++)
                {
                    // Each type tests its own sub-rectangles in a fixed order. The break inside
                    // each hit leaves the switch, so one tile gives at most one marker. Rect1 to
                    // Rect4 stand for different sides in different types: Rect2 pushes right in
                    // UP_DOWN_RIGHT but pushes up in LEFT_RIGHT_UP.
                    if (bricks[x][y].Type != (int)brickType.NONE)
                        switch (bricks[x][y].Type)
                        {
                            // LEFT_RIGHT_UP_DOWN and LEFT_RIGHT first require the whole rectangle
                            // to be hit before their sub-rectangles are tested.
                            case (int)brickType.LEFT_RIGHT_UP_DOWN: if (collision.Intersects(bricks[x][y].Rect))                        //Spetsen
                                                {
                                                    // Down is tested before left, right and up. A box
                                                    // that touches Rect4 and another sub-rectangle is
                                                    // only pushed down.
                                                    if (collision.Intersects(bricks[x][y].Rect4))
                                                    {
                                                        // Each push sets pos to the tile's Rect.X or Rect.Y
                                                        // plus the matching offset. Example with Rect.Y 640
                                                        // and DOWN 64: pos.Y becomes 704. Only DOWN markers
                                                        // carry the tile's Rect, which the platform code
                                                        // below reads.
                                                        pos.Y = bricks[x][y].Rect.Y + DOWN;                           //D'oh´!
                                                        results.Add(new Brick() { Type = (int)brickType.DOWN, Rect = bricks[x][y].Rect }); break;
                                                    }
                                                    if (collision.Intersects(bricks[x][y].Rect2))
                                                    {
                                                        pos.X = bricks[x][y].Rect.X + LEFT;                           //Left
                                                        results.Add(new Brick() { Type = (int)brickType.LEFT }); break;
                                                    }
                                                    if (collision.Intersects(bricks[x][y].Rect3))
                                                    {
                                                        pos.X = bricks[x][y].Rect.X + RIGHT;                           //Right
                                                        results.Add(new Brick() { Type = (int)brickType.RIGHT }); break;
                                                    }
                                                    if (collision.Intersects(bricks[x][y].Rect1))
                                                    {
                                                        pos.Y = bricks[x][y].Rect.Y + UP;                           //Up
                                                        results.Add(new Brick() { Type = (int)brickType.UP }); break;
                                                    }
                                                }
                                                break;
                            // Order here is down via Rect3, then right via Rect2, then up via
                            // Rect1.
                            case (int)brickType.UP_DOWN_RIGHT: if (collision.Intersects(bricks[x][y].Rect3))                       //Neråtlutning
                                                {
                                                    pos.Y = bricks[x][y].Rect.Y + DOWN;                           //D'oh´!
                                                    results.Add(new Brick() { Type = (int)brickType.DOWN, Rect = bricks[x][y].Rect }); break;
                                                }
                                                if (collision.Intersects(bricks[x][y].Rect2))
                                                {
                                                    pos.X = bricks[x][y].Rect.X + RIGHT;                           //Right
                                                    results.Add(new Brick() { Type = (int)brickType.RIGHT }); break;
                                                }
                                                if (collision.Intersects(bricks[x][y].Rect1))
                                                {
                                                    pos.Y = bricks[x][y].Rect.Y + UP;                           //Up
                                                    results.Add(new Brick() { Type = (int)brickType.UP }); break;
                                                }
                                                break;
                            // Same order as UP_DOWN_RIGHT, with Rect2 pushing left instead of
                            // right.
                            case (int)brickType.UP_DOWN_LEFT: if (collision.Intersects(bricks[x][y].Rect3))                       //Nerråtlutning
                                                {
                                                    pos.Y = bricks[x][y].Rect.Y + DOWN;                           //D'oh´!
                                                    results.Add(new Brick() { Type = (int)brickType.DOWN, Rect = bricks[x][y].Rect }); break;
                                                }
                                                if (collision.Intersects(bricks[x][y].Rect2))
                                                {
                                                    pos.X = bricks[x][y].Rect.X + LEFT;                           //Left
                                                    results.Add(new Brick() { Type = (int)brickType.LEFT }); break;
                                                }
                                                if (collision.Intersects(bricks[x][y].Rect1))
                                                {
                                                    pos.Y = bricks[x][y].Rect.Y + UP;                           //Up
                                                    results.Add(new Brick() { Type = (int)brickType.UP }); break;
                                                }
                                                break;
                            // No down side: Rect1 pushes left, Rect3 right and Rect2 up, in that
                            // order.
                            case (int)brickType.LEFT_RIGHT_UP: if (collision.Intersects(bricks[x][y].Rect1))                             //Uppåtlutning
                                                {
                                                    pos.X = bricks[x][y].Rect.X + LEFT;                           //Left
                                                    results.Add(new Brick() { Type = (int)brickType.LEFT }); break;
                                                }
                                                if (collision.Intersects(bricks[x][y].Rect3))
                                                {
                                                    pos.X = bricks[x][y].Rect.X + RIGHT;                           //Right
                                                    results.Add(new Brick() { Type = (int)brickType.RIGHT }); break;
                                                }
                                                if (collision.Intersects(bricks[x][y].Rect2))
                                                {
                                                    pos.Y = bricks[x][y].Rect.Y + UP;                           //Up
                                                    results.Add(new Brick() { Type = (int)brickType.UP }); break;
                                                }
                                                break;
                            // No up side: Rect2 pushes down first, then Rect1 left and Rect3
                            // right.
                            case (int)brickType.LEFT_RIGHT_DOWN: if (collision.Intersects(bricks[x][y].Rect2))                             //Uppåtlutning
                                                {
                                                    pos.Y = bricks[x][y].Rect.Y + DOWN;                           //D'oh´!
                                                    results.Add(new Brick() { Type = (int)brickType.DOWN, Rect = bricks[x][y].Rect }); break;
                                                }
                                                if (collision.Intersects(bricks[x][y].Rect1))
                                                {
                                                    pos.X = bricks[x][y].Rect.X + LEFT;                           //Left
                                                    results.Add(new Brick() { Type = (int)brickType.LEFT }); break;
                                                }
                                                if (collision.Intersects(bricks[x][y].Rect3))
                                                {
                                                    pos.X = bricks[x][y].Rect.X + RIGHT;                           //Right
                                                    results.Add(new Brick() { Type = (int)brickType.RIGHT }); break;
                                                }
                                                break;
                            // Rect2 pushes down before Rect1 pushes right.
                            case (int)brickType.RIGHT_DOWN: if (collision.Intersects(bricks[x][y].Rect2))                             //Nerråtlutning
                                                {
                                                    pos.Y = bricks[x][y].Rect.Y + DOWN;                           //D'oh´!
                                                    results.Add(new Brick() { Type = (int)brickType.DOWN, Rect = bricks[x][y].Rect }); break;
                                                }
                                                if (collision.Intersects(bricks[x][y].Rect1))
                                                {
                                                    pos.X = bricks[x][y].Rect.X + RIGHT;                           //Right
                                                    results.Add(new Brick() { Type = (int)brickType.RIGHT }); break;
                                                }
                                                break;
                            // Rect2 pushes down before Rect1 pushes left.
                            case (int)brickType.LEFT_DOWN: if (collision.Intersects(bricks[x][y].Rect2))                             //Uppåtlutning
                                                {
                                                    pos.Y = bricks[x][y].Rect.Y + DOWN;                           //D'oh´!
                                                    results.Add(new Brick() { Type = (int)brickType.DOWN, Rect = bricks[x][y].Rect }); break;
                                                }
                                                if (collision.Intersects(bricks[x][y].Rect1))
                                                {
                                                    pos.X = bricks[x][y].Rect.X + LEFT;                           //Left
                                                    results.Add(new Brick() { Type = (int)brickType.LEFT }); break;
                                                }
                                                break;
                            // Rect2 pushes right before Rect1 pushes up.
                            case (int)brickType.RIGHT_UP: if (collision.Intersects(bricks[x][y].Rect2))                             //Nerråt
                                                {
                                                    pos.X = bricks[x][y].Rect.X + RIGHT;                           //Right
                                                    results.Add(new Brick() { Type = (int)brickType.RIGHT }); break;
                                                }
                                                if (collision.Intersects(bricks[x][y].Rect1))
                                                {
                                                    pos.Y = bricks[x][y].Rect.Y + UP;                           //Up
                                                    results.Add(new Brick() { Type = (int)brickType.UP }); break;
                                                }
                                                break;
                            // Rect2 pushes left before Rect1 pushes up.
                            case (int)brickType.LEFT_UP: if (collision.Intersects(bricks[x][y].Rect2))                             //Nerråt
                                                {
                                                    pos.X = bricks[x][y].Rect.X + LEFT;                           //Left
                                                    results.Add(new Brick() { Type = (int)brickType.LEFT }); break;
                                                }
                                                if (collision.Intersects(bricks[x][y].Rect1))
                                                {
                                                    pos.Y = bricks[x][y].Rect.Y + UP;                           //Up
                                                    results.Add(new Brick() { Type = (int)brickType.UP }); break;
                                                }
                                                break;
                            // As with LEFT_RIGHT_UP_DOWN, the whole Rect must be hit first. Then
                            // Rect2 pushes right before Rect1 pushes left.
                            case (int)brickType.LEFT_RIGHT: if (collision.Intersects(bricks[x][y].Rect))                              //Nedsidan
                                                {
                                                    if (collision.Intersects(bricks[x][y].Rect2))
                                                    {
                                                        pos.X = bricks[x][y].Rect.X + RIGHT;                           //Right
                                                        results.Add(new Brick() { Type = (int)brickType.RIGHT }); break;
                                                    }
                                                    if (collision.Intersects(bricks[x][y].Rect1))
                                                    {
                                                        pos.X = bricks[x][y].Rect.X + LEFT;                           //Left
                                                        results.Add(new Brick() { Type = (int)brickType.LEFT }); break;
                                                    }
                                                }
                                                break;
                            // Rect2 pushes down before Rect1 pushes up.
                            case (int)brickType.UP_DOWN: if (collision.Intersects(bricks[x][y].Rect2))                              //Uppsidan  
                                                {
                                                    pos.Y = bricks[x][y].Rect.Y + DOWN;                           //D'oh´!
                                                    results.Add(new Brick() { Type = (int)brickType.DOWN, Rect = bricks[x][y].Rect }); break;
                                                }
                                                if (collision.Intersects(bricks[x][y].Rect1))
                                                {
                                                    pos.Y = bricks[x][y].Rect.Y + UP;                           //Up
                                                    results.Add(new Brick() { Type = (int)brickType.UP }); break;
                                                }
                                                break;

                            // Single-sided types test only Rect1.
                            case (int)brickType.RIGHT: if (collision.Intersects(bricks[x][y].Rect1))                              //Left
                                                {
                                                    pos.X = bricks[x][y].Rect.X + RIGHT;                           //Right
                                                    results.Add(new Brick() { Type = (int)brickType.RIGHT });break;
                                                }
                                                break;
                            case (int)brickType.LEFT: if (collision.Intersects(bricks[x][y].Rect1))                              //Left
                                                {
                                                    pos.X = bricks[x][y].Rect.X + LEFT;                           //Left
                                                    results.Add(new Brick() { Type = (int)brickType.LEFT }); break;
                                                }
                                                break;
                            case (int)brickType.UP: if (collision.Intersects(bricks[x][y].Rect1))                              //Up
                                                {
                                                    pos.Y = bricks[x][y].Rect.Y + UP;                           //Up
                                                    results.Add(new Brick() { Type = (int)brickType.UP }); break;
                                                }
                                                break;
                            case (int)brickType.DOWN: if (collision.Intersects(bricks[x][y].Rect1))                              //Up
                                                {
                                                    pos.Y = bricks[x][y].Rect.Y + DOWN;                           //D'oh￿!
                                                    results.Add(new Brick() { Type = (int)brickType.DOWN, Rect = bricks[x][y].Rect }); break;
                                                }
                                                break;
                            // AIR_UP only reacts while space is pressed. It returns a new tile
                            // holding the push from EffectAirDown and the overlap area, and pos is
                            // not changed.
                            case (int)brickType.AIR_UP: if (spacePressed && collision.Intersects(bricks[x][y].Rect1))                              //Down - skapar en ny airbrick
                                                {
                                                    Brick airBrick = new Brick() { Type = (int)brickType.AIR_UP };
                                                    // Only slot 0 of the new tile's EffectAir is filled.
                                                    airBrick.EffectAir[0] = bricks[x][y].EffectAirDown();
                                                    airBrick.Rect = Rectangle.Intersect(collision, bricks[x][y].Rect1);
                                                    results.Add(airBrick);
                                                    break;
                                                }
                                                break;
                            // LIGHTNING and FIRE test the whole Rect rather than a sub-rectangle.
                            // They leave pos alone and report only the overlap area.
                            case (int)brickType.LIGHTNING: if (collision.Intersects(bricks[x][y].Rect))
                                                {
                                                    results.Add(new Brick() { Type = (int)brickType.LIGHTNING, Rect = Rectangle.Intersect(collision, bricks[x][y].Rect)});
                                                    break;
                                                }
                                                break;
                            case (int)brickType.FIRE: if (collision.Intersects(bricks[x][y].Rect))
                                                {
                                                    results.Add(new Brick() { Type = (int)brickType.FIRE, Rect = Rectangle.Intersect(collision, bricks[x][y].Rect) });
                                                    break;
                                                }
                                                break;
                        }
                }

            //Ska ej skada knappar mm, bara spelaren
            for (int i = 0; i < movingBricks.Length; i++)
                if (movingBricks[i] != null)
                {
                    // Platform rectangles are combined with the platform's Pos through
                    // GM.RectAddVector before testing, and _move is the whole platform box used
                    // for the pushes. Platforms run after every tile, so their pushes overwrite
                    // tile pushes on the same axis.
                    Rectangle _move = GM.RectAddVector(movingBricks[i].Rect, movingBricks[i].Pos);
                    if (collision.Intersects(_move))
                    {
                        // Order is left via Rect2, right via Rect3, top via Rect1, bottom via
                        // Rect4. continue moves to the next platform after the first hit.
                        if (collision.Intersects(GM.RectAddVector(movingBricks[i].Rect2, movingBricks[i].Pos)))
                        {
                            pos.X = _move.X + LEFT;                           //Left
                            results.Add(new Brick() { Type = (int)brickType.LEFT });
                            continue;
                        }
                        if (collision.Intersects(GM.RectAddVector(movingBricks[i].Rect3, movingBricks[i].Pos)))
                        {
                            pos.X = _move.X + RIGHT;                           //Right
                            results.Add(new Brick() { Type = (int)brickType.RIGHT });
                            continue;
                        }
                        if (collision.Intersects(GM.RectAddVector(movingBricks[i].Rect1, movingBricks[i].Pos)))
                        {
                            // On a top hit, every DOWN marker already in results sets pos.X beside
                            // the platform. If the marker's Rect centre is left of the platform's
                            // centre, pos.X goes to the right edge plus LEFT; otherwise to the
                            // left edge. Example: a platform spanning 300 to 428 (centre 364) and
                            // a DOWN tile centred at 340 give pos.X = 428 + LEFT. Markers from
                            // earlier platforms carry their box and count too.
                            for (int j = 0; j < results.Count; j++)
                            {
                                if (results[j].Type == (int)brickType.DOWN)
                                    if (results[j].Rect.Center.X < _move.Center.X)
                                        pos.X = _move.Right + LEFT;
                                    else
                                        pos.X = _move.Left;
                            }


                            // pos.Y is then set on top of the platform, and the X of the
                            // platform's getDir() is added to pos.X on each such hit.
                            pos.Y = _move.Y + UP;                           //Up
                            
                            pos.X += movingBricks[i].getDir().X;
                            results.Add(new Brick() { Type = (int)brickType.UP });
                        
                            continue;
                        }
                        if (collision.Intersects(GM.RectAddVector(movingBricks[i].Rect4, movingBricks[i].Pos)))
                        {
                            // A bottom hit sets pos.Y from the platform's top plus DOWN and
                            // returns the platform box as the marker's Rect.
                            pos.Y = _move.Y + DOWN;                           //D'oh´!
                            results.Add(new Brick() { Type = (int)brickType.DOWN, Rect = _move });
                            continue;
                        }
                    }
                }

            // The list is empty when nothing is hit, and pos is then unchanged.
            return results;
        }

    }
}
