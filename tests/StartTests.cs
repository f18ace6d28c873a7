/*
 * Runs the game with two virtual pads, taps A on the start screen with pad 1, and checks that the
 * main menu opens under that pad's player.
 */
using Microsoft.Xna.Framework;
using Xunit;

namespace Orbital_Arena.Tests
{
    public class StartTests
    {
        [Fact]
        public void PressingAOnTheStartScreenOpensTheMainMenuForThatPad()
        {
            GameDriver.Run(d =>
            {
                d.WaitFor<StartScreen>();
                Assert.Equal(new Rectangle(0, 0, 1280, 720), Game.ScreenBounds);
                d.Tap(VirtualGamePad.Button.A, 1);
                d.WaitFor<MainMenuScreen>();
                // Pad index 1 is expected to map to PlayerIndex.Two, both globally and on the
                // topmost screen.
                Assert.Equal(PlayerIndex.Two, Game.ControllingPlayer);
                Assert.Equal(PlayerIndex.Two, d.Top.ControllingPlayer);
            }, pads: 2);
        }
    }
}
