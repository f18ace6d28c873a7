/*
 * Checks the main menu and options menu by tapping pad One and reading each menu's private
 * selectedEntry and menuEntries fields through GameDriver.Field. OpenMainMenu starts every test
 * from the start screen. Selected and Labels read the menu state after each tap, which Tap holds
 * until the game has seen both the press and the release. Trial and full-game runs are compared
 * for the unlock entry and for the options that the trial locks.
 */
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Media;
using Xunit;
using B = Orbital_Arena.Tests.VirtualGamePad.Button;

namespace Orbital_Arena.Tests
{
    public class MenuTests
    {
        static MainMenuScreen OpenMainMenu(GameDriver d)
        {
            d.WaitFor<StartScreen>();
            d.Tap(B.A);
            return d.WaitFor<MainMenuScreen>();
        }

        /// <summary>
        /// The zero-based index of the highlighted entry.
        /// </summary>
        static int Selected(MenuScreen menu)
        {
            return GameDriver.Field<int>(menu, "selectedEntry");
        }

        static List<string> Labels(MenuScreen menu)
        {
            // Labels come from each MenuEntry's Text, so they include the option state, such as ":
            // off".
            return GameDriver.Field<List<MenuEntry>>(menu, "menuEntries").Select(e => e.Text).ToList();
        }

        [Fact]
        public void MainMenuMovesWithWrapAroundAndBGoesBackToAFreshStartScreen()
        {
            GameDriver.Run(d =>
            {
                MainMenuScreen menu = OpenMainMenu(d);
                Assert.Equal(new[] { "Multiplayer", "Options", "Unlock Full Game", "Exit" }, Labels(menu));
                // Down from 0 gives 1; two Ups from 1 pass 0 and wrap to the last entry, 3; Down
                // from 3 wraps back to 0.
                d.Tap(B.DPadDown);
                Assert.Equal(1, Selected(menu));
                d.Tap(B.DPadUp);
                d.Tap(B.DPadUp);
                Assert.Equal(3, Selected(menu));
                d.Tap(B.DPadDown);
                Assert.Equal(0, Selected(menu));

                // B returns to a start screen with no controlling player, and the old main menu is
                // removed from the stack soon after.
                d.Tap(B.B);
                StartScreen start = d.WaitFor<StartScreen>();
                Assert.Null(start.ControllingPlayer);
                d.WaitUntil(() => !d.Screens.GetScreens().Contains(menu));
            });
        }

        [Fact]
        public void ExitAsksAndAOnTheQuestionEndsTheProgram()
        {
            GameDriver.Run(d =>
            {
                OpenMainMenu(d);
                // Up from the first entry wraps to Exit.
                d.Tap(B.DPadUp);
                d.Tap(B.A);
                d.WaitFor<MessageBoxScreen>();
                Assert.Equal("Return to Dashboard?", GameDriver.Field<string>(d.Top, "message"));
                d.Tap(B.A);
                // Once the game exits, Update stops running, so this Wait never returns and the
                // script never sets done; that is what endsGame: true makes Run check.
                d.Wait(600);
            }, endsGame: true);
        }

        [Fact]
        public void UnlockWithoutALiveProfileSellsNothingAndTheGameStaysInTrial()
        {
            GameDriver.Run(d =>
            {
                MainMenuScreen menu = OpenMainMenu(d);
                // Two Downs select Unlock Full Game; with no signed-in profile nothing is bought
                // and the menu keeps the entry.
                d.Tap(B.DPadDown);
                d.Tap(B.DPadDown);
                d.Tap(B.A);
                d.Wait(10);
                Assert.Equal(0, Gamer.SignedInGamers.Count);
                Assert.True(Guide.IsTrialMode);
                Assert.Same(menu, d.Top);
                Assert.Contains("Unlock Full Game", Labels(menu));
            });
        }

        [Fact]
        public void OptionsToggleMusicSoundAndPowerUpsButKeepTrialEffectsLocked()
        {
            GameDriver.Run(d =>
            {
                OpenMainMenu(d);
                d.Tap(B.DPadDown);
                d.Tap(B.A);
                OptionsMenuScreen options = d.WaitFor<OptionsMenuScreen>();
                // Music starts off because Run cleared OptionsMenuScreen.Music, so the media
                // player is paused.
                Assert.Equal(MediaState.Paused, MediaPlayer.State);

                // Right turns an option on and Left turns it off, and playback follows the Music
                // flag.
                d.Tap(B.DPadRight);
                Assert.True(OptionsMenuScreen.Music);
                Assert.Equal(MediaState.Playing, MediaPlayer.State);
                d.Tap(B.DPadLeft);
                Assert.Equal(MediaState.Paused, MediaPlayer.State);

                // The second entry, Sound FX, is turned off.
                d.Tap(B.DPadDown);
                d.Tap(B.DPadLeft);
                Assert.False(Game.SoundEffects);

                // Retro Mode is locked in the trial: a message, and the flag stays off.
                d.Tap(B.DPadDown);
                // Right on Retro Mode in the trial opens a message instead of setting the flag.
                d.Tap(B.DPadRight);
                d.WaitFor<MessageBoxScreen>();
                Assert.False(Game.RetroMode);
                d.Tap(B.A);
                d.WaitFor<OptionsMenuScreen>();

                // Heart Effects is locked as well; its message box is closed with B here rather
                // than A.
                d.Tap(B.DPadDown);
                d.Tap(B.DPadRight);
                d.WaitFor<MessageBoxScreen>();
                Assert.False(Game.Hearts);
                d.Tap(B.B);
                d.WaitFor<OptionsMenuScreen>();

                // The fifth entry, Power-Ups, is turned off, so all five labels read off.
                d.Tap(B.DPadDown);
                d.Tap(B.DPadRight);
                Assert.False(Game.Powerups);
                Assert.Equal(new[] { "Music: off", "Sound FX: off", "Retro Mode: off", "Heart Effects: off", "Power-Ups: off" },
                             Labels(options));

                d.Tap(B.B);
                d.WaitFor<MainMenuScreen>();
            });
        }

        [Fact]
        public void InTheFullGameRetroModeAndHeartEffectsToggle()
        {
            GameDriver.Run(d =>
            {
                // With trial false there is no unlock entry, and Options is one Down from the top.
                MainMenuScreen menu = OpenMainMenu(d);
                Assert.DoesNotContain("Unlock Full Game", Labels(menu));
                d.Tap(B.DPadDown);
                d.Tap(B.A);
                OptionsMenuScreen options = d.WaitFor<OptionsMenuScreen>();
                d.Tap(B.DPadDown);
                d.Tap(B.DPadDown);
                // Right on Retro Mode and Left on Heart Effects both end with their flag on, with
                // no message box, so the options screen stays on top.
                d.Tap(B.DPadRight);
                d.Tap(B.DPadDown);
                d.Tap(B.DPadLeft);
                Assert.Same(options, d.Top);
                Assert.True(Game.RetroMode);
                Assert.True(Game.Hearts);
                Assert.Equal("Heart Effects: on", Labels(options)[3]);
            }, trial: false);
        }
    }
}
