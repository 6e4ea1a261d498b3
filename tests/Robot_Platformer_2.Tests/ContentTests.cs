/*
 * Checks content from inside a running game: each test hands a script to GameHarness.Run and
 * passes only if the script reaches its end. Each script waits once for the title screen, then
 * runs all its checks in the one frame in which that wait holds, as nothing after the first yield
 * yields again.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Media;
using Robot_Platformer.Helpers;
using Robot_Platformer.Level;
using Robot_Platformer.Menus;
using Xunit;

namespace Robot_Platformer_2.Tests
{
    public class ContentTests
    {
        [Fact]
        public void EveryLevelOpensWithAPlayerAtTheStartAnExitAndItsFourEnemies()
        {
            Assert.True(GameHarness.Run(typeof(ContentTests), nameof(Levels)));
        }

        static IEnumerable<Func<bool>> Levels(GameHarness h)
        {
            yield return h.Shown(MENUTYPES.START);
            var graphics = GameHarness.Field<GraphicsDeviceManager>(h.Game1, "graphics");
            var im = GameHarness.Field<InputManager>(h.Game1, "im");
            // Each level below is expected to hold exactly one player.
            GV.NrOfPlayers = 1;
            bool hearts = false, updrafts = false, fire = false, lightning = false;
            var platforms = new bool[4];
            // Levels 0 to 42, 43 in all, are each built in a new MenuPlayGame after the level
            // number and colour map are set.
            for (int n = 0; n <= 42; n++)
            {
                GV.pictureCollName = n;
                GT.colorLevel = h.Game1.Content.Load<Texture2D>("_COLOR_LEVEL/" + n);
                var menu = new MenuPlayGame();
                menu.Load(graphics, ref im);
                var level = GameHarness.Field<LevelComponents>(menu, "levelComponents");

                Assert.Single(level.Player);
                // The player must stand at the start position that StartEndingControl keeps.
                Assert.Equal(GameHarness.Field<Vector2>(level.StartEndingControl, "startPos"), level.Player[0].Pos);
                Assert.NotNull(GameHarness.Field<object>(level.StartEndingControl, "endDoor"));
                Assert.Equal(4, level.EnemyControl.EWalk.Count);

                var colors = new Color[GT.colorLevel.Width * GT.colorLevel.Height];
                GT.colorLevel.GetData(colors);
                // These flags only need one level each, so the features are checked over all 43
                // levels, not per level.
                lightning |= colors.Any(c => c.A <= 10);
                hearts |= level.ItemAndGadjet.Coins.Count > 0;
                updrafts |= level.BrickControl.AirUpPlaces.Count > 0;
                fire |= level.BrickControl.Bricks.Any(column => column.Any(b => b.Type == 18));
                for (int i = 0; i < 4; i++)
                {
                    var platform = level.BrickControl.MovingBricks[i];
                    // Slot i passes once any level fills it with a platform whose two positions
                    // differ; all four slots must pass.
                    platforms[i] |= platform != null && platform.OnePos != platform.TwoPos;
                }
            }
            Assert.True(hearts && updrafts && fire && lightning);
            Assert.All(platforms, Assert.True);
        }

        [Fact]
        public void SoundPlaysEachCueAndSetsTheMusicVolume()
        {
            Assert.True(GameHarness.Run(typeof(ContentTests), nameof(Sound)));
        }

        /// <summary>
        /// Reads the cue SoundControl holds now, so a different object after AddSound means the cue
        /// was made anew.
        /// </summary>
        static Cue Cue(string name)
        {
            return GameHarness.Field<Cue>(typeof(SoundControl), name);
        }

        static IEnumerable<Func<bool>> Sound(GameHarness h)
        {
            yield return h.Shown(MENUTYPES.START);
            // The title music must be playing and set to repeat.
            Assert.Equal(MediaState.Playing, MediaPlayer.State);
            Assert.True(MediaPlayer.IsRepeating);
            var cues = new Dictionary<soundType, string> {
                { soundType.SMALL_EXPLOSION, "smallExplosion" }, { soundType.BIG_EXPLOSION, "bigExplosion" },
                { soundType.HIT, "hit" }, { soundType.WIN, "win" } };
            foreach (var cue in cues)
            {
                SoundControl.AddSound(cue.Key);
                // The cue name is the failure message.
                Assert.True(Cue(cue.Value).IsPlaying, cue.Value);
            }
            // A playing effect is not started again over itself; WIN always starts anew.
            var hit = Cue("hit");
            var win = Cue("win");
            SoundControl.AddSound(soundType.HIT);
            SoundControl.AddSound(soundType.WIN);
            Assert.Same(hit, Cue("hit"));
            Assert.NotSame(win, Cue("win"));
            // With effects off nothing new plays.
            SoundControl.soundOn = false;
            win = Cue("win");
            SoundControl.AddSound(soundType.WIN);
            Assert.Same(win, Cue("win"));

            // SetSoundVolume is checked through the music player's volume.
            SoundControl.SetSoundVolume(0.3f);
            Assert.Equal(0.3f, MediaPlayer.Volume);
        }
    }
}
