/*
 * Plays whole matches through GameDriver and checks how each mode ends, how ship input and retro
 * art work, and how the pause and game-over menus behave. Win reaches into the running match's
 * players and sets only the value that a mode's win rule reads. The game's own updates then move
 * to the game-over screen, whose winner text is compared. Most tests pass trial false so that
 * every mode is open. The win tests use no pads, since StartMatch fills the player list itself.
 */
using System;
using System.Reflection;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Xunit;
using B = Orbital_Arena.Tests.VirtualGamePad.Button;
using Mode = Orbital_Arena.GameplayScreen.GameType;

namespace Orbital_Arena.Tests
{
    public class MatchTests
    {
        /// <summary>
        /// Sets up the state that mode's win rule reads; the screen's own updates decide.
        /// Returns the winner it expects.
        /// </summary>
        static string Win(GameDriver d, GameplayScreen match, Mode mode)
        {
            // StartMatch created two players named P1 and P2, in that order.
            Player p1 = GameplayScreen.PlayerList[0], p2 = GameplayScreen.PlayerList[1];
            switch (mode)
            {
                case Mode.ArtifactHunter:
                    // Moving every artifact to P1 leaves P2 with none.
                    p1.Artifacts.AddRange(p2.Artifacts);
                    p2.Artifacts.Clear();
                    return "P1";
                case Mode.DeathMatch:
                case Mode.Mayhem:
                    p2.Score = 10;
                    return "P2";
                // A private TimeLimit of 0.01 ends the match almost at once. The expected text is
                // the healthy player's name with a leading space, and P1 is picked unless it is
                // already infected.
                case Mode.TheDiseased:
                    // Time runs out with one player healthy.
                    typeof(GameplayScreen).GetField("TimeLimit", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(match, 0.01f);
                    return " " + (p1.Infected ? p2 : p1).Name;
                case Mode.Survivor:
                    // P2 dies first and five frames pass before P1 dies, so the two deaths fall in
                    // different frames and the expected winner is P1, the later one to die.
                    p2.Alive = false;
                    d.Wait(5);
                    p1.Alive = false;
                    return "P1";
                case Mode.Numbers:
                    p2.Value = 100;
                    return "P2";
                case Mode.King:
                    // A score of 120 for P1 is what this test expects to end a King match in P1's
                    // favour.
                    p1.Score = 120;
                    return "P1";
                default:
                    // Collector reaches this default: destroying P1's base makes P2 the expected
                    // winner.
                    p1.PlayerBase.Alive = false;
                    return "P2";
            }
        }

        [Theory]
        [InlineData("ArtifactHunter")]
        [InlineData("DeathMatch")]
        [InlineData("TheDiseased")]
        [InlineData("Mayhem")]
        [InlineData("Survivor")]
        [InlineData("Numbers")]
        [InlineData("King")]
        [InlineData("Collector")]
        public void EachModeEndsByItsWinRuleOnTheGameOverScreen(string modeName)
        {
            // Modes arrive as strings and are parsed, so each InlineData must name a GameType
            // member exactly.
            Mode mode = Enum.Parse<Mode>(modeName);
            GameDriver.Run(d =>
            {
                // StartMatch is called with its default player count of two.
                GameplayScreen match = d.StartMatch(mode);
                string winner = Win(d, match, mode);
                d.WaitFor<GameOverScreen>();
                Assert.Equal(winner, GameplayScreen.WinningPlayer);
            }, pads: 0, trial: false);
        }

        [Fact]
        public void PlayersFlyWithTheLeftStickAndFireWithTheRightInRetroArt()
        {
            GameDriver.Run(d =>
            {
                // The flags are set before StartMatch so that the match loads the retro ship
                // texture; Run had reset both to false.
                Game.RetroMode = Game.Hearts = true;
                d.StartMatch(Mode.Numbers);
                Player p1 = GameplayScreen.PlayerList[0];
                Assert.Equal("Textures/Player/RetroMode/Ship", p1.ShipTexture.Name);

                float x = p1.Position.X;
                d.Pads[0].SetStick(false, new Vector2(1, 0));
                // A full right tilt of the left stick must carry the ship more than 50 units right
                // within WaitUntil's 600 frames; the stick is centred afterwards.
                d.WaitUntil(() => p1.Position.X > x + 50);
                d.Pads[0].SetStick(false, Vector2.Zero);

                // The right stick pushed straight up (y 1 as XNA reads it) fires, and the turret
                // angle must be -π/2 to three decimals.
                d.Pads[0].SetStick(true, new Vector2(0, 1));
                d.WaitUntil(() => p1.ShotsFired > 0);
                Assert.Contains(p1.Bullets, b => b.Alive);
                Assert.Equal(-MathHelper.PiOver2, p1.TurretRotation, 3);
            }, trial: false);
        }

        [Fact]
        public void TheDiseasedEndsWhenEveryoneIsInfected()
        {
            GameDriver.Run(d =>
            {
                // Three players, all infected at once, leave nobody healthy.
                d.StartMatch(Mode.TheDiseased, 3);
                foreach (Player p in GameplayScreen.PlayerList)
                    p.Infected = true;
                d.WaitFor<GameOverScreen>();
                Assert.Equal("None! All Players were Diseased!", GameplayScreen.WinningPlayer);
            }, pads: 0, trial: false);
        }

        [Fact]
        public void StartBackOrAnUnpluggedPadPauseAndResumeOrQuitLeaveThePauseMenu()
        {
            GameDriver.Run(d =>
            {
                GameplayScreen match = d.StartMatch(Mode.DeathMatch);
                d.WaitFor<GameplayScreen>();
                // Start opens the pause menu and the match stops being active; A on the first
                // entry resumes.
                d.Tap(B.Start);
                d.WaitFor<PauseMenuScreen>();
                Assert.False(match.IsActive);
                d.Tap(B.A);
                d.WaitFor<GameplayScreen>();

                // Back pauses as well, and B closes the pause menu.
                d.Tap(B.Back);
                d.WaitFor<PauseMenuScreen>();
                d.Tap(B.B);
                d.WaitFor<GameplayScreen>();

                // Unplugging a player's pad pauses too.
                d.Pads[0].Detach();
                d.WaitFor<PauseMenuScreen>();
                d.Pads[0] = VirtualGamePad.Attach();
                d.WaitUntil(() => GamePad.GetState(PlayerIndex.One).IsConnected);
                // Down then A picks the second pause entry, which asks a question; A on that
                // question returns to the main menu over the background screen.
                d.Tap(B.DPadDown);
                d.Tap(B.A);
                d.WaitFor<MessageBoxScreen>();
                d.Tap(B.A);
                d.WaitFor<MainMenuScreen>();
                Assert.IsType<BackgroundScreen>(d.Screens.GetScreens()[0]);
            });
        }

        [Fact]
        public void GameOverShowsAccuracyIgnoresBAndOffersPlayAgainOrTheMainMenu()
        {
            GameDriver.Run(d =>
            {
                d.StartMatch(Mode.DeathMatch);
                Player p1 = GameplayScreen.PlayerList[0];
                // 7 hits from 20 shots give 7/20 = 35% accuracy, P2 with no shots gets 0, and a
                // score of 10 ends the DeathMatch.
                p1.ShotsFired = 20;
                p1.ShotsHit = 7;
                p1.Score = 10;
                GameOverScreen over = d.WaitFor<GameOverScreen>();
                Assert.Equal(35, p1.Accuracy);
                Assert.Equal(0, GameplayScreen.PlayerList[1].Accuracy);

                // B on the game-over screen is ignored: after 30 frames the same screen is still
                // on top.
                d.Tap(B.B);
                d.Wait(30);
                Assert.Same(over, d.Top);

                // A plays again: the same mode reloads through the loading screen with P1's score
                // back at 0.
                d.Tap(B.A);
                d.WaitUntil(() => d.Top is LoadingScreen);
                d.WaitFor<GameplayScreen>();
                Assert.Equal(Mode.DeathMatch, GameplayScreen.gameType);
                Assert.Equal(0, GameplayScreen.PlayerList[0].Score);

                // The second match ends the same way, and the second game-over entry leads to the
                // main menu.
                GameplayScreen.PlayerList[1].Score = 10;
                d.WaitFor<GameOverScreen>();
                d.Tap(B.DPadDown);
                d.Tap(B.A);
                d.WaitFor<MainMenuScreen>();
            }, trial: false);
        }
    }
}
