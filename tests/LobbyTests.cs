/*
 * Drives the lobby and game-selection flow end to end through GameDriver.Run: the tests press
 * buttons on virtual pads and wait for each screen to become the active top screen before the next
 * tap. OpenLobby walks from the start screen through the main menu's first entry.
 * OpenGameSelection builds on it by giving pads One and Two temporary profiles. The tests assert
 * on the screen stack and on PlayerSortingScreen's static player list, which Run clears before
 * every run, and they plug in two pads so that input on pad Two can be checked.
 */
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.GamerServices;
using Xunit;
using B = Orbital_Arena.Tests.VirtualGamePad.Button;

namespace Orbital_Arena.Tests
{
    public class LobbyTests
    {
        /// <summary>
        /// A on the start screen, then A on the main menu's default entry with no d-pad moves, is
        /// the path into the lobby.
        /// </summary>
        static PlayerSortingScreen OpenLobby(GameDriver d)
        {
            d.WaitFor<StartScreen>();
            d.Tap(B.A);
            d.WaitFor<MainMenuScreen>();
            d.Tap(B.A);
            return d.WaitFor<PlayerSortingScreen>();
        }

        /// <summary>
        /// Two players take temporary profiles with Y and pad One starts.
        /// </summary>
        static GameSelectionScreen OpenGameSelection(GameDriver d)
        {
            OpenLobby(d);
            // Both pads need a profile before Start works, since with one player the lobby stays
            // on top, as the first test checks.
            d.Tap(B.Y, 0);
            d.Tap(B.Y, 1);
            d.Tap(B.Start);
            return d.WaitFor<GameSelectionScreen>();
        }

        [Fact]
        public void LobbyGivesProfilesAndStartsOnlyWithTwoPlayers()
        {
            // Two pads are plugged in because the script taps on pad index 1, and Tap indexes Pads
            // directly.
            GameDriver.Run(d =>
            {
                PlayerSortingScreen lobby = OpenLobby(d);

                // Start without a profile asks to use a temporary one.
                d.Tap(B.Start);
                // Start without a profile opens a question, and answering it with A gives slot 0 a
                // temporary profile named from the six listed names.
                d.WaitFor<MessageBoxScreen>();
                d.Tap(B.A);
                d.WaitFor<PlayerSortingScreen>();
                Assert.True(PlayerSortingScreen.Players[0].UsingTempProfile);
                Assert.Contains(PlayerSortingScreen.Players[0].Name,
                    new[] { "Muffin", "Turtle", "Skippy", "Kitty", "Kinetic", "Andy Conda" });

                // One player is not enough.
                d.Tap(B.Start);
                // Ten frames give Start time to act; the same lobby object still on top shows it
                // was ignored.
                d.Wait(10);
                Assert.Same(lobby, d.Top);

                // A on pad Two signs a profile in on each pad without one.
                d.Tap(B.A, 1);
                // A on pad Two signs in both slots, so slot 0 drops its temporary profile and
                // takes the Player One name.
                d.Wait(2);
                Assert.Equal("Player Two", PlayerSortingScreen.Players[1].Gamer.Gamertag);
                Assert.Equal("Player One", PlayerSortingScreen.Players[0].Name);
                Assert.False(PlayerSortingScreen.Players[0].UsingTempProfile);

                // A sign-out in the lobby clears it and stays there.
                Guide.SignOut(PlayerIndex.Two);
                d.Wait(10);
                // Only slot 1 is cleared, slot 0 keeps its gamer, and the lobby stays on top.
                Assert.Null(PlayerSortingScreen.Players[1].Gamer);
                Assert.NotNull(PlayerSortingScreen.Players[0].Gamer);
                Assert.Same(lobby, d.Top);

                d.Tap(B.Y, 1);
                // The test expects slot 1's temporary name from a different set than slot 0's.
                Assert.Contains(PlayerSortingScreen.Players[1].Name,
                    new[] { "Cocoa", "Chin # 6239", "Scottie", "Red Wagon", "Real Boy", "Pumpkin" });
                d.Tap(B.Start);
                d.WaitFor<GameSelectionScreen>();

                // B backs out one screen at a time: game selection to lobby, then lobby to main
                // menu.
                d.Tap(B.B);
                d.WaitFor<PlayerSortingScreen>();
                d.Tap(B.B);
                d.WaitFor<MainMenuScreen>();
            }, pads: 2);
        }

        [Fact]
        public void InTheTrialLockedModesShowAMessageAndOpenOnesStartThroughTheLoadingScreen()
        {
            GameDriver.Run(d =>
            {
                OpenGameSelection(d);
                // One step down selects a mode the trial locks, so a message box opens; its text
                // is read from the box's private message field.
                d.Tap(B.DPadDown);
                d.Tap(B.A);
                d.WaitFor<MessageBoxScreen>();
                Assert.Equal("Please Unlock Full Game to Enjoy This GameType", GameDriver.Field<string>(d.Top, "message"));
                d.Tap(B.A);
                d.WaitFor<GameSelectionScreen>();
                // Nothing may have been pushed behind the message after it is dismissed.
                Assert.DoesNotContain(d.Screens.GetScreens(), s => s is LoadingScreen || s is GameplayScreen);

                // Two more steps down reach Mayhem, which the trial allows; it starts through the
                // loading screen with the two lobby players.
                d.Tap(B.DPadDown);
                d.Tap(B.DPadDown);
                d.Tap(B.A);
                d.WaitUntil(() => d.Top is LoadingScreen);
                d.WaitUntil(() => d.Top is GameplayScreen);
                Assert.Equal(GameplayScreen.GameType.Mayhem, GameplayScreen.gameType);
                Assert.Equal(2, GameplayScreen.PlayerList.Count);
            }, pads: 2);
        }

        [Fact]
        public void InTheFullGameLockedModesStart()
        {
            GameDriver.Run(d =>
            {
                OpenGameSelection(d);
                // Up from the default entry selects Collector, which the trial would lock but
                // which starts here because trial is false.
                d.Tap(B.DPadUp);
                d.Tap(B.A);
                d.WaitUntil(() => d.Top is LoadingScreen);
                d.WaitUntil(() => d.Top is GameplayScreen);
                Assert.Equal(GameplayScreen.GameType.Collector, GameplayScreen.gameType);
            }, pads: 2, trial: false);
        }

        [Fact]
        public void ASignOutDuringAMatchReturnsToTheMainMenu()
        {
            GameDriver.Run(d =>
            {
                OpenLobby(d);
                // Only pad One presses A here, which signs a profile in on each pad without one,
                // so Start can go straight to game selection.
                d.Tap(B.A);
                d.Tap(B.Start);
                d.WaitFor<GameSelectionScreen>();
                d.Tap(B.A);
                d.WaitFor<GameplayScreen>();

                // Signing out pad Two mid-match must unwind the stack to the main menu over the
                // background screen, two screens in all.
                Guide.SignOut(PlayerIndex.Two);
                d.WaitFor<MainMenuScreen>();
                Assert.IsType<BackgroundScreen>(d.Screens.GetScreens().First());
                Assert.Equal(2, d.Screens.GetScreens().Length);
            }, pads: 2);
        }
    }
}
