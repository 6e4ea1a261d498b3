using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework.Input;
using Robot_Platformer.Helpers;
using Robot_Platformer.Level;
using Robot_Platformer.Menus;
using Xunit;

namespace Robot_Platformer_2.Tests
{
    public class PlayTests
    {
        /// <summary>
        /// Main menu, New game (signing in first), One player: the play screen on the saved or
        /// new level.
        /// </summary>
        internal static IEnumerable<Func<bool>> ToLevel(GameHarness h, int entry = 1)
        {
            foreach (var step in h.ToMainMenu()) yield return step;
            foreach (var step in h.Choose(entry)) yield return step;
            yield return h.Tap(Buttons.A);
            yield return h.Shown(MENUTYPES.NROFPLAYERS);
            foreach (var step in h.Choose(0)) yield return step;
            yield return h.Shown(MENUTYPES.PLAYGAME);
        }

        /// <summary>
        /// Closes the hint label with A once "Press A" shows (after 1.5 s), then holds Right and taps A until
        /// the level changes.
        /// </summary>
        internal static IEnumerable<Func<bool>> RunRight(GameHarness h)
        {
            yield return () => GV.TotalGameTime > GameHarness.Field<float>(h.Active, "timePress");
            yield return h.Tap(Buttons.A);
            Assert.False(GV.startLabel);
            int level = GV.pictureCollName;
            h.Pads[0].Set(Buttons.DPadRight, true);
            int f = 0;
            yield return () =>
            {
                h.Pads[0].Set(Buttons.A, ++f % 40 < 20);
                return GV.pictureCollName != level;
            };
            h.Pads[0].Set(Buttons.DPadRight, false);
            h.Pads[0].Set(Buttons.A, false);
        }

        [Fact]
        public void HoldingRightWinsLevelZeroAndLevelOneOpensWithItsHint()
        {
            Assert.True(GameHarness.Run(typeof(PlayTests), nameof(Play)));
        }

        static IEnumerable<Func<bool>> Play(GameHarness h)
        {
            foreach (var step in ToLevel(h)) yield return step;
            Assert.Equal(0, GV.pictureCollName);
            foreach (var step in RunRight(h)) yield return step;
            Assert.Equal(1, GV.pictureCollName);
            Assert.True(GV.startLabel);
            Assert.Equal((int)MENUTYPES.PLAYGAME, h.ActiveSlot);
            Assert.Equal("Jump on clouds.", GameHarness.Field<string>(h.Active, "firstText"));
        }
    }
}
