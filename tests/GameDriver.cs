using System;
using System.Linq;
using System.Reflection;
using System.Threading;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Input;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Orbital_Arena.Tests
{
    /// <summary>
    /// Runs the real game with Game.Run() and a script that, on its own thread, takes turns with
    /// the game one frame at a time: while the script runs the game waits, and the other way round.
    /// </summary>
    sealed class GameDriver : GameComponent
    {
        readonly SemaphoreSlim toScript = new SemaphoreSlim(0), toGame = new SemaphoreSlim(0);
        readonly Action<GameDriver> script;
        Exception error;
        bool done;

        public readonly ScreenManager Screens;
        public readonly VirtualGamePad[] Pads;

        /// <summary>
        /// MonoGame quits SDL when a Game is disposed, and Mesa's GLX then crashes when the next
        /// Game opens its window (seen on arm64). SDL is left running from one Game to the next.
        /// </summary>
        static GameDriver()
        {
            FieldInfo quit = typeof(Microsoft.Xna.Framework.Game).Assembly.GetType("Sdl")
                .GetField("Quit", BindingFlags.Static | BindingFlags.Public);
            quit.SetValue(null, Delegate.CreateDelegate(quit.FieldType,
                typeof(GameDriver).GetMethod(nameof(KeepSdl), BindingFlags.Static | BindingFlags.NonPublic)));
        }

        static void KeepSdl()
        {
        }

        GameDriver(Game game, Action<GameDriver> script, int pads) : base(game)
        {
            this.script = script;
            Screens = game.Components.OfType<ScreenManager>().Single();
            Pads = Enumerable.Range(0, pads).Select(i => VirtualGamePad.Attach()).ToArray();
        }

        /// <summary>
        /// Starts the program as Main does, with pads plugged in, and runs script against it.
        /// Static state left by an earlier run is reset first; trial says what the marketplace
        /// stand-in reports. With endsGame the game must end itself while the script waits.
        /// </summary>
        public static void Run(Action<GameDriver> script, int pads = 1, bool trial = true, bool endsGame = false)
        {
            typeof(SignedInGamer).GetField("SignedOut", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, null);
            while (Gamer.SignedInGamers.Count > 0)
                Guide.SignOut(Gamer.SignedInGamers[0].PlayerIndex);
            Guide.IsTrialMode = trial;
            Orbital_Arena.Game.RetroMode = Orbital_Arena.Game.Hearts = OptionsMenuScreen.Music = false;
            Orbital_Arena.Game.ControllingPlayer = PlayerIndex.One;
            StartScreen.Active = MainMenuScreen.Active = OptionsMenuScreen.Active = PlayerSortingScreen.Active = false;

            using (Globals.Game = new Orbital_Arena.Game())
            {
                GameDriver driver = new GameDriver(Globals.Game, script, pads);
                Globals.Game.Components.Add(driver);
                new Thread(driver.RunScript) { IsBackground = true }.Start();
                Globals.Game.Run();
                foreach (VirtualGamePad pad in driver.Pads)
                    pad.Detach();
                if (driver.error != null)
                    throw new Exception("script failed", driver.error);
                Assert.True(driver.done != endsGame, endsGame ? "the game did not end" : "the game ended before the script");
            }
        }

        void RunScript()
        {
            toScript.Wait();
            try
            {
                script(this);
            }
            catch (Exception e)
            {
                error = e;
            }
            done = true;
            toGame.Release();
        }

        public override void Update(GameTime gameTime)
        {
            if (done)
                return;
            toScript.Release();
            toGame.Wait();
            if (done)
                Game.Exit();
        }

        /// <summary>
        /// Lets the game run the given number of frames.
        /// </summary>
        public void Wait(int frames = 1)
        {
            for (int i = 0; i < frames; i++)
            {
                toGame.Release();
                toScript.Wait();
            }
        }

        public void WaitUntil(Func<bool> condition, int frames = 600)
        {
            while (!condition())
            {
                if (frames-- == 0)
                    throw new TimeoutException("still waiting; screens: " +
                        string.Join(", ", Screens.GetScreens().Select(s => s.GetType().Name)));
                Wait();
            }
        }

        /// <summary>
        /// The topmost screen.
        /// </summary>
        public GameScreen Top
        {
            get { return Screens.GetScreens().Last(); }
        }

        /// <summary>
        /// Waits until a screen of type T is on top and takes input.
        /// </summary>
        public T WaitFor<T>() where T : GameScreen
        {
            WaitUntil(() => Top is T && Top.ScreenState == ScreenState.Active);
            return (T)Top;
        }

        /// <summary>
        /// Starts a match as the game selection screen does, for players on pads One, Two and
        /// so on with temporary profiles named P1, P2..., and returns it once it runs.
        /// </summary>
        public GameplayScreen StartMatch(GameplayScreen.GameType mode, int players = 2)
        {
            PlayerSortingScreen.Players.Clear();
            for (int i = 0; i < 4; i++)
                PlayerSortingScreen.Players.Add(new PlayerData
                {
                    ControllerIndex = (PlayerIndex)i,
                    UsingTempProfile = i < players,
                    Name = i < players ? "P" + (i + 1) : string.Empty,
                });
            LoadingScreen.Load(Screens, true, PlayerIndex.One, new GameplayScreen());
            GameplayScreen.gameType = mode;
            WaitUntil(() => Top is GameplayScreen);
            Wait();
            return (GameplayScreen)Top;
        }

        /// <summary>
        /// A frame's time, for calling a screen's update methods directly.
        /// </summary>
        public static GameTime Frame(double seconds = 1 / 60.0)
        {
            return new GameTime(TimeSpan.Zero, TimeSpan.FromSeconds(seconds));
        }

        /// <summary>
        /// A private field of a screen, such as a menu's entries or a match's pickups.
        /// </summary>
        public static T Field<T>(object owner, string name)
        {
            for (Type type = owner.GetType(); type != null; type = type.BaseType)
            {
                FieldInfo field = type.GetField(name, BindingFlags.Instance | BindingFlags.NonPublic);
                if (field != null)
                    return (T)field.GetValue(owner);
            }
            throw new MissingFieldException(owner.GetType().Name, name);
        }

        /// <summary>
        /// Presses and releases a button on a pad. The game reads the pad once a tick, and a
        /// tick may run several updates, so each change is held until the game has seen it.
        /// </summary>
        public void Tap(VirtualGamePad.Button button, int pad = 0)
        {
            Buttons buttons = (Buttons)typeof(Buttons).GetField(button.ToString()).GetValue(null);
            Pads[pad].Press(button);
            WaitUntil(() => GamePad.GetState((PlayerIndex)pad).IsButtonDown(buttons));
            Wait(2);
            Pads[pad].Release(button);
            WaitUntil(() => GamePad.GetState((PlayerIndex)pad).IsButtonUp(buttons));
            Wait(2);
        }
    }
}
