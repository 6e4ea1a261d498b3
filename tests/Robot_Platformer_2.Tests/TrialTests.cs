/*
 * Checks the game in trial mode. New game asks for sign-in first, then starts level 0 without
 * writing anything. Full version leaves the game unpaid, and choosing coop changes nothing. Each
 * test drives the menus with pad taps and choices, then checks labels, the active menu slot and
 * the shared GV values.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Input;
using Robot_Platformer.Helpers;
using Robot_Platformer.Menus;
using Xunit;

namespace Robot_Platformer_2.Tests
{
    /// <summary>
    /// The unpaid game, through the gamer-services stand-in as the game calls it.
    /// </summary>
    public class TrialTests
    {
        [Fact]
        public void NewGameSignsInThenStartsLevelZeroWithoutSaving()
        {
            string saveFolder = GameHarness.NewSaveFolder();
            // The save folder is handed to the run so the test can check afterwards that the trial
            // never created it.
            Assert.True(GameHarness.Run(typeof(TrialTests), nameof(NewGame), saveFolder: saveFolder));
            Assert.False(Directory.Exists(saveFolder));
        }

        static IEnumerable<Func<bool>> NewGame(GameHarness h)
        {
            foreach (var step in h.ToMainMenu()) yield return step;
            // Index 1 is New game.
            foreach (var step in h.Choose(1)) yield return step;
            // Nobody was signed in: the sign-in opened and the menu stays, telling why.
            Assert.Equal((int)MENUTYPES.MAIN, h.ActiveSlot);
            Assert.NotNull(Gamer.SignedInGamers[Microsoft.Xna.Framework.PlayerIndex.One]);
            Assert.Equal("New game - Sign in first", h.MenuText[1]);
            // Now that a gamer is signed in, the same entry goes on to the players menu.
            yield return h.Tap(Buttons.A);
            yield return h.Shown(MENUTYPES.NROFPLAYERS);
            Assert.Equal("Two players coop game- Only in full game", h.MenuText[1]);
            foreach (var step in h.Choose(0)) yield return step;
            yield return h.Shown(MENUTYPES.PLAYGAME);
            Assert.IsType<MenuPlayGame>(h.Active);
            Assert.Equal(0, GV.pictureCollName);
            Assert.Equal(1, GV.NrOfPlayers);
            // The level starts with its hint label showing.
            Assert.True(GV.startLabel);
        }

        [Fact]
        public void FullVersionEntryLeavesTheGameInTrial()
        {
            Assert.True(GameHarness.Run(typeof(TrialTests), nameof(FullVersion)));
        }

        static IEnumerable<Func<bool>> FullVersion(GameHarness h)
        {
            foreach (var step in h.ToMainMenu()) yield return step;
            yield return h.Tap(Buttons.A);
            // The first tap only opens sign-in and changes the entry's label.
            Assert.Equal("Full version - Sign in first", h.MenuText[0]);
            // Signed in now: the marketplace opens and answers unpaid.
            yield return h.Tap(Buttons.A);
            // The game stays in trial mode and on the main menu, with the entry's label starting
            // with Full version again.
            Assert.True(Guide.IsTrialMode);
            Assert.StartsWith("Full version", h.MenuText[0]);
            Assert.Equal((int)MENUTYPES.MAIN, h.ActiveSlot);
        }

        [Fact]
        public void CoopIsIgnoredInTrial()
        {
            Assert.True(GameHarness.Run(typeof(TrialTests), nameof(Coop), pads: 2));
        }

        static IEnumerable<Func<bool>> Coop(GameHarness h)
        {
            foreach (var step in h.ToPlayersMenu(1)) yield return step;
            // A second pad presses Start, which in the full game would join a coop player.
            yield return h.Tap(Buttons.Start, pad: 1);
            foreach (var step in h.Choose(1)) yield return step;
            // Thirty frames give any menu change time to happen, yet the players menu is still
            // active.
            yield return h.Wait(30);
            Assert.Equal((int)MENUTYPES.NROFPLAYERS, h.ActiveSlot);
        }
    }
}
