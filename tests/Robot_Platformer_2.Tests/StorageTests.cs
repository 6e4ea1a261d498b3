/*
 * Checks saving and loading of the reached level. The first test calls SampleGameSave directly on
 * a device returned by the storage selector. The other two drive the full, non-trial game through
 * its New game and Load game menus. Between menu steps, SaveFile and WriteSave read or plant the
 * Player1 save on disk to steer which branch the game takes.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Storage;
using Robot_Platformer.Helpers;
using Robot_Platformer.Menus;
using Xunit;

namespace Robot_Platformer_2.Tests
{
    /// <summary>
    /// Saved progress, through the storage replacement, in the full game.
    /// </summary>
    public class StorageTests
    {
        /// <summary>
        /// Path of the Player1 save below a storage root.
        /// </summary>
        internal static string SaveFile(string root) { return Path.Combine(root, "Robot_Platformer_2", "Player1.sav"); }

        /// <summary>
        /// Plants a save in the form the game writes it, text plus a newline, creating the folder
        /// first since a fresh root has none.
        /// </summary>
        internal static void WriteSave(string root, string text)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(SaveFile(root)));
            File.WriteAllText(SaveFile(root), text + Environment.NewLine);
        }

        static string SaveFile() { return SaveFile(StorageDevice.RootPath); }

        static void WriteSave(string text) { WriteSave(StorageDevice.RootPath, text); }

        /// <summary>
        /// BeginShowSelector answers through a callback, so the device is captured in the closure
        /// and the event blocks for up to 5000 ms. The assertion fails if no answer arrives in
        /// time.
        /// </summary>
        static StorageDevice SelectDevice()
        {
            StorageDevice device = null;
            var done = new System.Threading.ManualResetEvent(false);
            StorageDevice.BeginShowSelector(r => { device = StorageDevice.EndShowSelector(r); done.Set(); }, null);
            Assert.True(done.WaitOne(5000));
            return device;
        }

        [Fact]
        public void SaveFindAndLoadRoundTripAndATextLevelThrows()
        {
            // A fresh root folder means no save exists yet.
            StorageDevice.RootPath = GameHarness.NewSaveFolder();
            var device = SelectDevice();
            Assert.True(device.IsConnected);
            Assert.False(SampleGameSave.IsThereASaveGame(device, "Player1"));

            new SampleGameSave { Level = 17 }.SaveGame(device, "Player1");
            // The save file holds only the level number and a newline.
            Assert.Equal("17" + Environment.NewLine, File.ReadAllText(SaveFile()));
            Assert.True(SampleGameSave.IsThereASaveGame(device, "Player1"));
            // Saves are kept per name, so Player2 has none.
            Assert.False(SampleGameSave.IsThereASaveGame(device, "Player2"));
            Assert.Equal(17, SampleGameSave.LoadGame(device, "Player1").Level);

            WriteSave("level seven");
            // The level is parsed as a number, so text that is not a number makes LoadGame throw
            // FormatException.
            Assert.Throws<FormatException>(() => SampleGameSave.LoadGame(device, "Player1"));
        }

        [Fact]
        public void NewGameWritesLevelZeroThenAsksBeforeOverwriting()
        {
            // trial: false runs the paid game, where New game writes a save.
            Assert.True(GameHarness.Run(typeof(StorageTests), nameof(NewGame), trial: false));
        }

        static IEnumerable<Func<bool>> NewGame(GameHarness h)
        {
            foreach (var step in h.ToMainMenu()) yield return step;
            Assert.Equal(new[] { "Load game", "New game", "Options", "Back", "Quit" }, h.MenuText);
            // Index 1 is New game in the list above.
            foreach (var step in h.Choose(1)) yield return step;      // signs in
            yield return h.Tap(Buttons.A);                          // storage selector, then the save
            yield return h.Shown(MENUTYPES.NROFPLAYERS);
            // A new game stores level 0 and sets GV.pictureCollName to it.
            Assert.Equal("0", File.ReadAllText(SaveFile()).Trim());
            Assert.Equal(0, GV.pictureCollName);

            // Now that a save exists, New game must ask before overwriting it.
            WriteSave("5");
            yield return h.Tap(Buttons.B);
            yield return h.Shown(MENUTYPES.MAIN);
            yield return h.Tap(Buttons.A);
            yield return h.Wait(10);
            // The question has two items, with No first and preselected, and the file stays as it
            // was until an answer is given.
            Assert.Equal("No", h.MenuText[0]);
            Assert.Equal(2, h.MenuText.Length);
            Assert.Equal(0, h.Active.currentSelected);
            Assert.Equal("5", File.ReadAllText(SaveFile()).Trim());
            foreach (var step in h.Choose(0)) yield return step;      // No keeps the save
            Assert.Equal("Load game", h.MenuText[0]);
            Assert.Equal("5", File.ReadAllText(SaveFile()).Trim());
            // Back on the main menu, New game is chosen again, and this time the answer is Yes
            // (index 1), which overwrites the save with 0.
            foreach (var step in h.Choose(1)) yield return step;
            yield return h.Wait(10);
            foreach (var step in h.Choose(1)) yield return step;      // Yes
            yield return h.Shown(MENUTYPES.NROFPLAYERS);
            Assert.Equal("0", File.ReadAllText(SaveFile()).Trim());
        }

        [Fact]
        public void LoadGameTellsThereIsNoSaveThenOpensThePlayersMenuOnTheSavedLevel()
        {
            Assert.True(GameHarness.Run(typeof(StorageTests), nameof(Load), trial: false));
        }

        static IEnumerable<Func<bool>> Load(GameHarness h)
        {
            foreach (var step in h.ToMainMenu()) yield return step;
            // Index 0 is Load game.
            foreach (var step in h.Choose(0)) yield return step;      // signs in
            yield return h.Tap(Buttons.A);
            yield return h.Wait(20);
            // With no save, the entry's label says so and the menu's device field is null again.
            Assert.Equal("Load game - There is no saved game", h.MenuText[0]);
            Assert.Null(GameHarness.Field<StorageDevice>(h.Active, "_dev"));

            WriteSave("12");
            yield return h.Tap(Buttons.A);
            yield return h.Shown(MENUTYPES.NROFPLAYERS);
            // The saved level number becomes GV.pictureCollName.
            Assert.Equal(12, GV.pictureCollName);
        }
    }
}
