/*
 * Runs the game from launch and checks its first screens. Slot 0 is the loading menu showing a
 * countdown. Then the start menu offers only "Press start" on a 1280x720 viewport, with the logo,
 * label, bullet and animation textures loaded.
 */
using System;
using System.Collections.Generic;
using Robot_Platformer.Helpers;
using Robot_Platformer.Menus;
using Xunit;

namespace Robot_Platformer_2.Tests
{
    public class StartTests
    {
        [Fact]
        public void LoadingScreenCountsDownThenTheTitleShowsWithAllContentLoaded()
        {
            Assert.True(GameHarness.Run(typeof(StartTests), nameof(Script)));
        }

        static IEnumerable<Func<bool>> Script(GameHarness h)
        {
            // The script first waits for slot 0 to become the active menu before checking
            // anything.
            yield return () => h.ActiveSlot == 0;
            Assert.IsType<MenuIntroLoad>(h.Active);
            Assert.Contains(h.Texts, t => t.StartsWith("Load-countdown To Start: "));
            yield return h.Shown(MENUTYPES.START);
            Assert.Equal(new[] { "Press start" }, h.MenuText);
            Assert.Equal(1280, h.Game1.GraphicsDevice.Viewport.Width);
            Assert.Equal(720, h.Game1.GraphicsDevice.Viewport.Height);
            Assert.NotNull(GT.logo);
            Assert.NotNull(GT.label);
            Assert.NotNull(GT.bulletTex);
            // Texture arrays are checked entry by entry, and nested arrays are checked per inner
            // array.
            Assert.All(new[] { GT.inAirTex, GT.coinTex, GT.enemyTex }, a => Assert.All(a, Assert.NotNull));
            Assert.All(GT.particleTex, a => Assert.All(a, Assert.NotNull));
            Assert.All(GT.AnimationTex, a => Assert.All(a, Assert.NotNull));
        }
    }
}
