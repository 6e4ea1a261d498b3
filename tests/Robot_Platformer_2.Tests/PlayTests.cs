/*
 * Plays the game through virtual pads: winning a level by holding right, running out of time,
 * wrapping after the last level, two-player coop, pause, options and quitting. ToLevel and
 * RunRight are shared steps the scripts chain, and Level reads the play menu's level object so a
 * script can tell a rebuilt level from the same one. Tests that need a given level write a save
 * with its number before the game process starts and run the full game.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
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
            // Entry 1 is New game in the trial main menu; the full-game tests pass 0 and get the
            // saved level, and entry 0 of the players menu then starts one player.
            foreach (var step in h.ToPlayersMenu(entry)) yield return step;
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
            // Taken after the hint closes; the loop ends on any change of level, a win or the wrap
            // to 0.
            int level = GV.pictureCollName;
            h.Pads[0].Set(Buttons.DPadRight, true);
            int f = 0;
            yield return () =>
            {
                // A is down when f % 40 is 0 to 19: down for f = 1 to 19, up for 20 to 39, down
                // again from 40, so the game sees a new press every 40 frames while Right stays
                // held.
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
            // A win moves to level 1, whose hint label is up again on the still active play
            // screen.
            Assert.Equal(1, GV.pictureCollName);
            Assert.True(GV.startLabel);
            Assert.Equal((int)MENUTYPES.PLAYGAME, h.ActiveSlot);
            Assert.Equal("Jump on clouds.", GameHarness.Field<string>(h.Active, "firstText"));
        }
    
        internal static LevelComponents Level(GameHarness h)
        {
            return GameHarness.Field<LevelComponents>(h.Menus[(int)MENUTYPES.PLAYGAME], "levelComponents");
        }

        [Fact]
        public void TimedLevelRunsOutShowsTooLateAndReplaysWithFullEnergy()
        {
            string saveFolder = GameHarness.NewSaveFolder();
            // The save holds level 27 before the game process starts; the run is the full game
            // using that folder.
            StorageTests.WriteSave(saveFolder, "27");
            Assert.True(GameHarness.Run(typeof(PlayTests), nameof(TooLate), trial: false, saveFolder: saveFolder));
        }

        static IEnumerable<Func<bool>> TooLate(GameHarness h)
        {
            foreach (var step in ToLevel(h, 0)) yield return step;
            Assert.Equal(27, GV.pictureCollName);
            var first = Level(h);
            // After the hint closes nothing is pressed, so the player stays put until the time
            // runs out.
            yield return () => GV.TotalGameTime > GameHarness.Field<float>(h.Active, "timePress");
            yield return h.Tap(Buttons.A);
            yield return () => h.Texts.Contains("Tooooo late !!!");
            Assert.True(GV.p_energy[0] < 0);
            // A new level object marks the replay: still level 27, with energy back at 255 and the
            // hint up.
            yield return () => Level(h) != first;
            Assert.Equal(27, GV.pictureCollName);
            Assert.Equal(255, GV.p_energy[0]);
            Assert.True(GV.startLabel);
        }

        [Fact]
        public void WinningTheLastLevelOpensTheCreditsAndWrapsToLevelZero()
        {
            string saveFolder = GameHarness.NewSaveFolder();
            StorageTests.WriteSave(saveFolder, "42");
            Assert.True(GameHarness.Run(typeof(PlayTests), nameof(LastLevel), trial: false, saveFolder: saveFolder));
            // Read after the game process has ended: winning level 42 wrapped to 0, and the save
            // holds 0.
            Assert.Equal("0", System.IO.File.ReadAllText(StorageTests.SaveFile(saveFolder)).Trim());
        }

        static IEnumerable<Func<bool>> LastLevel(GameHarness h)
        {
            foreach (var step in ToLevel(h, 0)) yield return step;
            Assert.Equal(42, GV.pictureCollName);
            foreach (var step in RunRight(h)) yield return step;
            Assert.Equal(0, GV.pictureCollName);
            Assert.Equal((int)MENUTYPES.CREDITS, h.ActiveSlot);
        }

        [Fact]
        public void TwoPlayersPlayCoopEachInItsOwnHalfOfTheScreen()
        {
            Assert.True(GameHarness.Run(typeof(PlayTests), nameof(Coop), pads: 2, trial: false));
        }

        static IEnumerable<Func<bool>> Coop(GameHarness h)
        {
            foreach (var step in h.ToPlayersMenu(1)) yield return step;
            // Entry 1 waits for Start from the second pad, pad 1, which the game reads as
            // PlayerIndex.Two.
            Assert.Equal("Two players coop game - Second player: PRESS START!", h.MenuText[1]);
            yield return h.Tap(Buttons.Start, pad: 1);
            Assert.Equal("Main player have to choose playmode.\n- Main playerIndex: One\n- Second playerIndex: Two",
                GameHarness.Field<string>(h.Active, "info"));
            foreach (var step in h.Choose(1)) yield return step;
            yield return h.Shown(MENUTYPES.PLAYGAME);
            Assert.Equal(2, GV.NrOfPlayers);
            var players = Level(h).Player;
            Assert.Equal(new[] { PlayerIndex.One, PlayerIndex.Two }, new[] { players[0].Pi, players[1].Pi });
            // Player one draws on the right and player two on the left: vp[1] covers x 0 to 639
            // and vp[0] x 641 to 1279, so column 640 is in neither, and ScreenSize holds the half
            // width 640.
            Assert.Equal(new Rectangle(641, 0, 639, 720), GV.vp[0].Bounds);
            Assert.Equal(new Rectangle(0, 0, 640, 720), GV.vp[1].Bounds);
            Assert.Equal(new Vector2(640, 720), GV.ScreenSize);

            // Each pad moves its own robot, and each camera follows its own.
            yield return () => GV.TotalGameTime > GameHarness.Field<float>(h.Active, "timePress");
            yield return h.Tap(Buttons.A);
            // Press waits until the game reads Right down on the second pad, then 20 frames pass
            // before it is let go.
            var start = players[1].Pos;
            var camera = players[0].CameraPos;
            yield return h.Press(Buttons.DPadRight, pad: 1);
            yield return h.Wait(20);
            h.Pads[1].Set(Buttons.DPadRight, false);
            Assert.True(players[1].Pos.X > start.X);
            Assert.True(players[1].CameraPos.X > camera.X);
            // Player one's camera must stay put while only the second pad moves.
            Assert.Equal(camera.X, players[0].CameraPos.X);
        }

        [Fact]
        public void PauseContinuesTheSameLevelOrGoesBackToTheMainMenu()
        {
            Assert.True(GameHarness.Run(typeof(PlayTests), nameof(Pause)));
        }

        static IEnumerable<Func<bool>> Pause(GameHarness h)
        {
            foreach (var step in ToLevel(h)) yield return step;
            // Kept so Continue can be checked to return this same level object rather than a
            // rebuilt one.
            var level = Level(h);
            yield return h.Tap(Buttons.Start);
            yield return h.Shown(MENUTYPES.PAUSE_TOMAINMENU);
            Assert.Equal(new[] { "Continue game", "Back to main menu" }, h.MenuText);
            foreach (var step in h.Choose(0)) yield return step;
            yield return h.Shown(MENUTYPES.PLAYGAME);
            Assert.Same(level, Level(h));
            yield return h.Tap(Buttons.Start);
            yield return h.Shown(MENUTYPES.PAUSE_TOMAINMENU);
            foreach (var step in h.Choose(1)) yield return step;
            yield return h.Shown(MENUTYPES.MAIN);
        }

        [Fact]
        public void OptionsSetTheMusicVolumeAndEffectsAndOpenControlsAndCredits()
        {
            Assert.True(GameHarness.Run(typeof(PlayTests), nameof(Options)));
        }

        static IEnumerable<Func<bool>> Options(GameHarness h)
        {
            foreach (var step in h.ToMainMenu()) yield return step;
            foreach (var step in h.Choose(2)) yield return step;
            yield return h.Shown(MENUTYPES.OPTION);
            yield return h.Tap(Buttons.DPadRight);
            Assert.Equal(1f, MediaPlayer.Volume);
            yield return h.Tap(Buttons.DPadLeft);
            yield return h.Tap(Buttons.DPadLeft);
            // Compared to three places, as float steps from 1 need not land on 0.8f exactly; the
            // drawn text shows 8/10 after its padding spaces.
            Assert.Equal(0.8f, MediaPlayer.Volume, 3);
            Assert.Contains("                                8/10", h.Texts);
            yield return h.Tap(Buttons.A);
            // From 0.8 two A presses reach 1 and a third gives 0, so A on this row goes round past
            // the top.
            yield return h.Tap(Buttons.A);
            Assert.Equal(1f, MediaPlayer.Volume);
            yield return h.Tap(Buttons.A);
            Assert.Equal(0f, MediaPlayer.Volume);

            // Entry 1 is the effects row; A on it turns effects off and the text shows Off.
            foreach (var step in h.Choose(1)) yield return step;
            Assert.False(SoundControl.soundOn);
            Assert.Contains("                                Off", h.Texts);

            // A closes the controls screen and B closes the credits, each back to the options; B
            // there returns to the main menu.
            foreach (var step in h.Choose(2)) yield return step;
            yield return h.Shown(MENUTYPES.CONTROL);
            Assert.Contains("B, Y: Crawl", h.Texts);
            yield return h.Tap(Buttons.A);
            yield return h.Shown(MENUTYPES.OPTION);
            foreach (var step in h.Choose(3)) yield return step;
            yield return h.Shown(MENUTYPES.CREDITS);
            Assert.Contains(h.Texts, t => t.Contains("thank you for playing my game"));
            yield return h.Tap(Buttons.B);
            yield return h.Shown(MENUTYPES.OPTION);
            yield return h.Tap(Buttons.B);
            yield return h.Shown(MENUTYPES.MAIN);
        }

        [Fact]
        public void QuitEndsTheGame()
        {
            // False is expected, as the game closes before the last step, yet Run still needs the
            // process to end with code 0.
            Assert.False(GameHarness.Run(typeof(PlayTests), nameof(Quit)));
        }

        static IEnumerable<Func<bool>> Quit(GameHarness h)
        {
            foreach (var step in h.ToMainMenu()) yield return step;
            // Entry 4 is Quit; B backs out of the confirm menu once, and the second visit confirms
            // with entry 0.
            foreach (var step in h.Choose(4)) yield return step;
            yield return h.Shown(MENUTYPES.EXIT);
            yield return h.Tap(Buttons.B);
            yield return h.Shown(MENUTYPES.MAIN);
            foreach (var step in h.Choose(4)) yield return step;
            yield return h.Shown(MENUTYPES.EXIT);
            Assert.Equal("Quit Robot Platformer.....", h.MenuText[0]);
            foreach (var step in h.Choose(0)) yield return step;
            // Game.Run ends here: the harness reports that the script did not finish.
            yield return () => false;
        }
    }
}
