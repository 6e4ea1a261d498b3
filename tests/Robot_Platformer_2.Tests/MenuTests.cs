/*
 * Drives the trial main menu with the first virtual pad and checks its entries, its main player
 * and how the selection moves.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using Robot_Platformer.Helpers;
using Robot_Platformer.Menus;
using Xunit;

namespace Robot_Platformer_2.Tests
{
    public class MenuTests
    {
        [Fact]
        public void TrialMainMenuMovesTheSelectionAndBGoesBackToTheTitle()
        {
            Assert.True(GameHarness.Run(typeof(MenuTests), nameof(TrialMainMenu)));
        }

        static IEnumerable<Func<bool>> TrialMainMenu(GameHarness h)
        {
            foreach (var step in h.ToMainMenu()) yield return step;
            // Start on the title came from the first pad, and the game holds it as main player.
            Assert.Equal(PlayerIndex.One, GameHarness.Field<InputManager>(h.Game1, "im").mainPlayer);
            Assert.Equal(new[] { "Full version", "New game", "Options", "Back", "Quit" }, h.MenuText);
            Assert.Equal(0, h.Active.currentSelected);
            yield return h.Tap(Buttons.DPadUp);
            Assert.Equal(0, h.Active.currentSelected);
            // The selection stops at both ends: Up at 0 stays 0, and five Downs over five entries
            // give 1, 2, 3, 4, 4.
            for (int i = 1; i <= 5; i++)
            {
                yield return h.Tap(Buttons.DPadDown);
                Assert.Equal(Math.Min(i, 4), h.Active.currentSelected);
            }
            yield return h.Tap(Buttons.DPadUp);
            Assert.Equal(3, h.Active.currentSelected);
            yield return h.Tap(Buttons.B);
            yield return h.Shown(MENUTYPES.START);
        }
    }
}
