/*
 * Checks the level rules inside a real running game. Each test hands an iterator script to
 * GameHarness.Run. Each script first yields until the start menu is shown, because building a
 * level needs the loaded textures. The scripts then parse the same 9x5 colour picture into
 * LevelComponents through Parse and call the level's parts directly: the parser's placement of
 * tiles, items and enemies, the brick collision queries and enemy shots, the ending control's win,
 * kill-all and timeout rules, and the input manager's pad handling. GV is static and shared, so
 * Parse resets it before every level, and the kill-all flag is set back once its case is done.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Robot_Platformer.Helpers;
using Robot_Platformer.Level;
using Robot_Platformer.Level.ParserControls;
using Robot_Platformer.Level.Sprites.BrickControls;
using Robot_Platformer.Level.Sprites.BulletControls;
using Robot_Platformer.Level.Sprites.EnemyControls;
using Robot_Platformer.Level.Sprites.GameControls;
using Robot_Platformer.Level.Sprites.ParticleControls;
using Robot_Platformer.Level.Sprites.Players;
using Robot_Platformer.Menus;
using Xunit;

namespace Robot_Platformer_2.Tests
{
    /// <summary>
    /// The rules the play rests on, in a started game (the level parts need its textures).
    /// </summary>
    public class RuleTests
    {
        /// <summary>
        /// Pixel colours the parser reads. The Parser checks show what each becomes: G is the
        /// start, R the exit, M and N the two ends of a moving platform, A the updraft, H a coin, F
        /// fire, T lightning, K wall, and B, E2, E3 and E4 the four enemy kinds in that order.
        /// </summary>
        static readonly Color K = Color.Black, W = Color.White, G = new Color(0, 255, 0), R = new Color(255, 0, 0),
            A = new Color(128, 128, 128), H = new Color(255, 0, 255), F = new Color(255, 255, 0), T = new Color(255, 255, 255, 0),
            B = new Color(0, 0, 255), E2 = new Color(128, 0, 255), E3 = new Color(0, 128, 255), E4 = new Color(128, 128, 255),
            M = new Color(0, 100, 0), N = new Color(100, 255, 100);

        // A 9x5 room: start, exit, a moving platform pair, updraft, heart, fire, lightning, an
        // isolated wall block and the four enemy colours.
        static readonly Color[] picture = {
            K, K, K, K, K, K, K, K, K,
            K, G, M, W, N, R, W, W, K,
            K, A, H, F, T, W, K, W, K,
            K, B, E2, E3, E4, W, W, W, K,
            K, K, K, K, K, K, K, K, K };

        // With one player on 1280x720 the picture is padded by 22 tiles left and right and 13
        // above and below.
        const int Right = 22, Down = 13, Size = 60;

        /// <summary>
        /// Builds a fresh level from the picture. NrOfPlayers is set to one before GV.Init and the
        /// parse because the padding constants above assume a single player. The time limit is
        /// passed through so the ending checks can give the level a clock.
        /// </summary>
        static LevelComponents Parse(float timeLimit = 0)
        {
            GV.NrOfPlayers = 1;
            GV.Init();
            return new LevelColorParser().parse(new InputManager(), picture, 9, 5, timeLimit, 0, 1, 2, 9);
        }

        /// <summary>
        /// Shifts picture coordinates into the padded grid, so room tile (0, 0) is Bricks[22][13].
        /// </summary>
        static Brick Tile(LevelComponents level, int x, int y) { return level.BrickControl.Bricks[x + Right][y + Down]; }

        /// <summary>
        /// Returns the top-left pixel of a room tile. For example, At(1, 1) is (23 * 60, 14 * 60) =
        /// (1380, 840), which is where the player starts.
        /// </summary>
        static Vector2 At(int x, int y) { return new Vector2((x + Right) * Size, (y + Down) * Size); }

        [Fact]
        public void ParserMapsEachColourToItsPartAndShapesWallsByTheirOpenSides()
        {
            Assert.True(GameHarness.Run(typeof(RuleTests), nameof(Parser)));
        }

        static IEnumerable<Func<bool>> Parser(GameHarness h)
        {
            yield return h.Shown(MENUTYPES.START);
            var level = Parse();
            // The grid is the picture plus padding on both sides: 9 + 2 * 22 = 53 columns and 5 +
            // 2 * 13 = 31 rows.
            Assert.Equal(9 + 2 * Right, level.BrickControl.Bricks.Length);
            Assert.Equal(5 + 2 * Down, level.BrickControl.Bricks[0].Length);
            Assert.Equal(At(1, 1), level.Player[0].Pos);
            // The exit position is a private field of StartEndingControl, so it is fetched by
            // name; it sits on the R pixel.
            Assert.Equal(At(5, 1), GameHarness.Field<Vector2>(level.StartEndingControl, "endPos"));
            Assert.Equal(new[] { new Point(1 + Right, 2 + Down) }, level.BrickControl.AirUpPlaces);
            Assert.Equal((int)brickType.AIR_UP, Tile(level, 1, 2).Type);
            Assert.Equal(At(2, 2), Assert.Single(level.ItemAndGadjet.Coins).Pos);
            Assert.Equal((int)brickType.FIRE, Tile(level, 3, 2).Type);
            Assert.Equal((int)brickType.LIGHTNING, Tile(level, 4, 2).Type);
            // The exit pixel leaves no brick behind: its tile type is NONE.
            Assert.Equal((int)brickType.NONE, Tile(level, 5, 1).Type);
            // Bricks[0][0] lies in the padding outside the picture and is a lightning tile, not
            // empty space.
            Assert.Equal((int)brickType.LIGHTNING, level.BrickControl.Bricks[0][0].Type);
            var platform = level.BrickControl.MovingBricks[0];
            Assert.Equal(At(2, 1), platform.OnePos);
            Assert.Equal(At(4, 1), platform.TwoPos);
            // The picture has only one M/N pair, so the second platform slot stays null.
            Assert.Null(level.BrickControl.MovingBricks[1]);
            // Enemies come out in picture order, left to right along row 3, and each colour gives
            // its own class.
            Assert.Equal(new[] { typeof(E_Walk_Over_Edge), typeof(E_Walk), typeof(E_ChaosFly), typeof(E_HidingAttack) },
                level.EnemyControl.EWalk.Select(e => e.GetType()));
            // Enemies are placed 40 pixels above the top of their tile.
            Assert.Equal(At(1, 3) + new Vector2(0, -40), level.EnemyControl.EWalk[0].Pos);

            Assert.Equal((int)brickType.UP_DOWN, Tile(level, 3, 0).Type);             // border above, room below
            Assert.Equal((int)brickType.LEFT_UP, Tile(level, 0, 0).Type);             // the corner
            Assert.Equal((int)brickType.LEFT_RIGHT, Tile(level, 0, 2).Type);          // border left, updraft right
            Assert.Equal((int)brickType.LEFT_RIGHT_UP_DOWN, Tile(level, 6, 2).Type);  // the isolated block
            var block = Tile(level, 6, 2);
            // Rect1 is the block's top strip: it has the same left and top as Rect, the full
            // 60-pixel width, and a height of GV.LevelOffsetCol.
            Assert.Equal(new Rectangle(block.Rect.X, block.Rect.Y, Size, GV.LevelOffsetCol), block.Rect1);
        }

        [Fact]
        public void BrickColRectsPushesOutOfWallsAndReportsHazards()
        {
            Assert.True(GameHarness.Run(typeof(RuleTests), nameof(Collisions)));
        }

        /// <summary>
        /// Calls BrickColRects with fixed offsets. The checks below see -10 and 10 land in pos.X
        /// for left and right hits, and -30 and 30 in pos.Y for top and bottom hits. The space flag
        /// is passed as true only for the updraft case.
        /// </summary>
        static List<Brick> Touch(LevelComponents level, Rectangle box, ref Vector2 pos, bool space = false)
        {
            return level.BrickControl.BrickColRects(box, ref pos, -10, 10, -30, 30, space);
        }

        static IEnumerable<Func<bool>> Collisions(GameHarness h)
        {
            yield return h.Shown(MENUTYPES.START);
            var level = Parse();

            // Standing on the floor's top strip pushes up.
            var floor = Tile(level, 5, 4).Rect;
            // pos is reset before each push check, so the asserted value comes from this call
            // alone.
            var pos = Vector2.Zero;
            // The 20x10 box straddles the floor's top edge by 5 pixels each way, so only the
            // floor's UP side is hit.
            Assert.Equal(new[] { (int)brickType.UP }, Touch(level, new Rectangle(floor.X + 20, floor.Y - 5, 20, 10), ref pos).Select(b => b.Type));
            // The push sets pos.Y to the tile top minus 30, whatever the box position.
            Assert.Equal(floor.Y - 30, pos.Y);

            // Under the ceiling's bottom strip pushes down.
            var ceiling = Tile(level, 6, 0).Rect;
            pos = Vector2.Zero;
            Assert.Equal(new[] { (int)brickType.DOWN }, Touch(level, new Rectangle(ceiling.X + 20, ceiling.Bottom - 5, 20, 10), ref pos).Select(b => b.Type));
            // This mirrors the floor case: the result is the tile top plus 30.
            Assert.Equal(ceiling.Y + 30, pos.Y);

            // The isolated block's sides push left and right.
            var block = Tile(level, 6, 2).Rect;
            pos = Vector2.Zero;
            Assert.Equal(new[] { (int)brickType.LEFT }, Touch(level, new Rectangle(block.X - 5, block.Y + 25, 10, 10), ref pos).Select(b => b.Type));
            Assert.Equal(block.X - 10, pos.X);
            pos = Vector2.Zero;
            Assert.Equal(new[] { (int)brickType.RIGHT }, Touch(level, new Rectangle(block.Right - 5, block.Y + 25, 10, 10), ref pos).Select(b => b.Type));
            // The right-side push is measured from the block's left edge as well, giving X + 10
            // and not Right + 10.
            Assert.Equal(block.X + 10, pos.X);

            // Fire and lightning are reported with the overlap; the updraft only while A is held.
            var fire = Tile(level, 3, 2).Rect;
            // pos is not reset here, because hazard hits are checked only by type and rectangle.
            var hit = Assert.Single(Touch(level, new Rectangle(fire.X + 20, fire.Y + 25, 10, 10), ref pos));
            Assert.Equal((int)brickType.FIRE, hit.Type);
            // The reported rectangle is the overlap with the tile. This box lies wholly inside the
            // fire tile, so the overlap equals the box.
            Assert.Equal(new Rectangle(fire.X + 20, fire.Y + 25, 10, 10), hit.Rect);
            var lightning = Tile(level, 4, 2).Rect;
            Assert.Equal((int)brickType.LIGHTNING, Assert.Single(Touch(level, new Rectangle(lightning.X + 20, lightning.Y + 25, 10, 10), ref pos)).Type);
            var updraft = Tile(level, 1, 2).Rect;
            var box = new Rectangle(updraft.X + 25, updraft.Y + 25, 10, 10);
            // Without the space flag, the updraft tile gives no hit at all.
            Assert.Empty(Touch(level, box, ref pos));
            var air = Assert.Single(Touch(level, box, ref pos, true));
            Assert.Equal((int)brickType.AIR_UP, air.Type);
            // For a box in the middle of the tile, the first EffectAir value lies strictly between
            // 0 and 1.
            Assert.True(air.EffectAir[0] > 0 && air.EffectAir[0] < 1);

            // Shots fly through the three hazard tiles and stop in walls.
            Assert.Equal((int)brickType.FIRE, level.BrickControl.BrickColPoint(new Vector2(fire.Center.X, fire.Center.Y)));
            // BrickColPoint returns the tile type under a point, or -1 where there is no brick, as
            // at the exit.
            Assert.Equal(-1, level.BrickControl.BrickColPoint(At(5, 1)));
            Assert.Equal((int)brickType.LEFT_RIGHT_UP_DOWN, level.BrickControl.BrickColPoint(new Vector2(block.Center.X, block.Center.Y)));

            // An enemy shot that hits the robot pushes it by its push strength alone, not by its speed.
            var players = level.Player;
            var enemies = level.EnemyControl;
            var particles = GameHarness.Field<ParticleControl>(level, "particleControl");
            var bricks = level.BrickControl;
            // The shot starts at the centre of the robot's body, built from its Col and Pos, so it
            // hits on the first update.
            var body = GM.RectAddVector(players[0].Col, players[0].Pos);
            var shots = GameHarness.Field<BulletControl>(level, "bulletControl");
            // The shot's x speed is only 0.01, so a push scaled by speed would be about 0.03; the
            // full (3, 0) below therefore comes from the push strength.
            shots.Add_E_Bullet(new Bullet(new Vector2(body.Center.X, body.Center.Y), new Vector2(0.01f, 0), 0, Color.Red, 1, 5, 3));
            // Update takes its four collections by ref, so locals copied from the level's
            // properties are passed.
            shots.Update(ref enemies, ref particles, ref players, ref bricks);
            Assert.Equal(new Vector2(3, 0), GameHarness.Field<Vector2>(players[0], "push"));
        }

        [Fact]
        public void GameControlWinsAtTheExitWaitsForKillAllAndLosesOnTime()
        {
            Assert.True(GameHarness.Run(typeof(RuleTests), nameof(Ending)));
        }

        /// <summary>
        /// Advances the shared game clock by ms, runs one ending update and returns the resulting
        /// state. The level's parts go through locals because Update takes them by ref.
        /// </summary>
        static gameStates Step(LevelComponents level, float ms = 1)
        {
            GV.TotalGameTime += ms;
            var players = level.Player;
            var bricks = level.BrickControl;
            var enemies = level.EnemyControl;
            level.StartEndingControl.Update(ref players, ref bricks, ref enemies);
            return level.StartEndingControl.EndGame;
        }

        static IEnumerable<Func<bool>> Ending(GameHarness h)
        {
            yield return h.Shown(MENUTYPES.START);
            // With the hint label off, the clock and the exit check run from the first step.
            GV.startLabel = false;
            var exit = At(5, 1);

            // Reaching the exit wins on the next update.
            var level = Parse();
            Assert.Equal(gameStates.RUNNING, Step(level));
            level.Player[0].Pos = exit;
            // The first update with the robot on the exit still reports RUNNING; WIN comes one
            // update later.
            Assert.Equal(gameStates.RUNNING, Step(level));
            Assert.Equal(gameStates.WIN, Step(level));

            // In a kill-all level the exit opens only once every enemy is gone.
            GV.killAllEnemy = true;
            level = Parse();
            level.Player[0].Pos = exit;
            Assert.Equal(gameStates.RUNNING, Step(level));
            Assert.Equal(gameStates.RUNNING, Step(level));
            // While enemies remain, standing on the exit only shows how many are left, here all
            // four.
            Assert.Contains("Short circuit enemyes: 4", Robot_Platformer_2.Tests.GameHarness.TextsNow());
            // Emptying EWalk is enough to count as every enemy gone; the win again takes one extra
            // update.
            level.EnemyControl.EWalk.Clear();
            Assert.Equal(gameStates.RUNNING, Step(level));
            Assert.Equal(gameStates.WIN, Step(level));
            // Set back because GV is static, so later parses would otherwise inherit kill-all.
            GV.killAllEnemy = false;

            // The clock stands while the hint label shows; when it runs out the robot dies and
            // the level is lost three seconds later.
            level = Parse(0.03f);
            GV.startLabel = true;
            Step(level);
            Step(level);
            // Two steps with the label showing leave TimeLimit unchanged.
            Assert.Equal(0.03f, level.StartEndingControl.TimeLimit);
            GV.startLabel = false;
            Assert.Equal(gameStates.RUNNING, Step(level));
            // Energy is still 255 after the first running step. On the next step the time is out,
            // energy drops to -1 and the late message shows.
            Assert.Equal(255, GV.p_energy[0]);
            Assert.Equal(gameStates.RUNNING, Step(level));
            Assert.Equal(-1, GV.p_energy[0]);
            Assert.Contains("Tooooo late !!!", Robot_Platformer_2.Tests.GameHarness.TextsNow());
            // 2990 ms after the robot dies the level is still running; 20 ms more passes the
            // three-second mark and gives LOOSE.
            Assert.Equal(gameStates.RUNNING, Step(level, 2990));
            Assert.Equal(gameStates.LOOSE, Step(level, 20));
        }

        [Fact]
        public void InputManagerRegistersStartPadsAndSeesMenuPressesOnce()
        {
            // pads: 2 gives the game two virtual pads, driven through h.Pads.
            Assert.True(GameHarness.Run(typeof(RuleTests), nameof(Input), pads: 2));
        }

        static IEnumerable<Func<bool>> Input(GameHarness h)
        {
            yield return h.Shown(MENUTYPES.START);
            var im = new InputManager();
            // No pad has pressed Start yet.
            Assert.False(im.StartPressed(true));

            // Start on the second pad makes it the main player, alone.
            h.Pads[1].Set(Buttons.Start, true);
            // A few frames pass so the game sees the new pad state before im.Update reads it.
            yield return h.Wait(3);
            im.Update();
            Assert.True(im.StartPressed(true));
            Assert.Equal(PlayerIndex.Two, im.mainPlayer);
            // Until a second pad joins, secondPlayer equals mainPlayer, and SecondPlayerController
            // then reports false.
            Assert.Equal(PlayerIndex.Two, im.secondPlayer);
            Assert.False(im.SecondPlayerController());
            // StartPressSecond adds nobody while only the main pad holds Start.
            im.StartPressSecond();
            Assert.False(im.SecondPlayerController());

            // Then Start on the first pad joins it as the second player.
            h.Pads[1].Set(Buttons.Start, false);
            h.Pads[0].Set(Buttons.Start, true);
            yield return h.Wait(3);
            im.Update();
            // With false, StartPressed sees the first pad's Start while mainPlayer stays Two.
            Assert.True(im.StartPressed(false));
            Assert.Equal(PlayerIndex.Two, im.mainPlayer);
            im.StartPressSecond();
            Assert.Equal(PlayerIndex.One, im.secondPlayer);
            Assert.True(im.SecondPlayerController());
            h.Pads[0].Set(Buttons.Start, false);

            // Menu presses count on the main pad only, on the frame they go down.
            h.Pads[0].Set(Buttons.A, true);
            yield return h.Wait(3);
            im.Update();
            // A on pad One is not a menu choice, since only the main pad counts for that, but
            // UpPressed(PlayerIndex.One) reports it.
            Assert.False(im.ChoosePressed());
            Assert.True(im.UpPressed(PlayerIndex.One));
            h.Pads[1].Set(Buttons.A, true);
            h.Pads[1].Set(Buttons.DPadDown, true);
            yield return h.Wait(3);
            im.Update();
            Assert.True(im.ChoosePressed());
            Assert.True(im.DownPressed());
            // A second Update with the buttons still held clears both presses, so each is seen
            // once. UpPressed(PlayerIndex.Two) still reports the held A.
            im.Update();
            Assert.False(im.ChoosePressed());
            Assert.False(im.DownPressed());
            Assert.True(im.UpPressed(PlayerIndex.Two));

            // The stick counts on the frame it comes back.
            h.Pads[1].Axis(VirtualPad.LeftY, 32767);
            yield return h.Wait(3);
            im.Update();
            // Full stick deflection alone is not yet a press.
            Assert.False(im.DownPressed());
            h.Pads[1].Axis(VirtualPad.LeftY, 0);
            yield return h.Wait(3);
            im.Update();
            // The press is reported once the stick is back at rest.
            Assert.True(im.DownPressed());
        }
    }
}
