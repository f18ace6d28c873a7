/*
 * Runs one match of the arena game. LoadContent sets the per-mode rules, fills the object pools,
 * places the barriers and builds the player list from the sorting screen's slots. Each frame while
 * the screen is active, Update runs the win check, then the players with all their projectile
 * collisions, then the timed spawning of weapons, power-ups, numbers and bombs. Pickups, numbers,
 * asteroids and bombs live in fixed arrays whose dead entries are revived rather than reallocated,
 * while artifacts move between each player's list and the shared FreeArtifacts list. PlayerDeath
 * applies each mode's consequences for most kills; asteroid hits and the overflow in the numbers
 * mode set the dead state directly. The static gameType must be set before LoadContent runs, and
 * Draw renders in two SpriteBatch passes around the players.
 */
#region Using Statements
using System;
using System.Collections.Generic;
using System.Threading;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

#endregion

namespace Orbital_Arena
{
    /// <summary>
    /// This screen implements the actual game logic..
    /// </summary>
    class GameplayScreen : GameScreen
    {
        #region Fields

        /// <summary>
        /// Taken from the ScreenManager in LoadContent, so it is null until the first load; Draw
        /// depends on it.
        /// </summary>
        SpriteBatch spriteBatch;

        /// <summary>
        /// Artifacts dropped by killed players, which drift on the field until someone touches
        /// them; the capacity of 12 only presizes the list.
        /// </summary>
        List<Artifact> FreeArtifacts = new List<Artifact>(12);

        //Orbital Arena Variables
        public static List<Player> PlayerList = new List<Player>(4);
        /// <summary>
        /// Static like PlayerList above it, so one copy is shared by every instance of this screen.
        /// LoadContent clears both lists and refills them in the same branch, so index i in one
        /// matches index i in the other.
        /// </summary>
        public static List<PlayerData> ActivePlayerList = new List<PlayerData>(4);
        /// <summary>
        /// Must be chosen before this screen loads; LoadContent, the update methods, PlayerDeath
        /// and Draw all branch on it.
        /// </summary>
        public static GameType gameType;
        /// <summary>
        /// Length of the Weapons pool, which caps how many weapon pickups can be on screen at once:
        /// 1 by default and 25 in Mayhem.
        /// </summary>
        int MaxWeapons;

        /// <summary>
        /// Each entry carries a trailing space. UpdateNumbers matches these exact strings in its
        /// switch and Draw prefixes them to the value, so this table and that switch must change
        /// together.
        /// </summary>
        string[] Operators = new string[] { "+ ", "- ", "x ", "/ " };
        Random Random = new Random();
        /// <summary>
        /// Filled with four colors in LoadContent; the player in sorting slot i takes Colors[i].
        /// </summary>
        List<Color> Colors = new List<Color>();

        /// <summary>
        /// Fixed pools sized in LoadContent; the spawn code revives dead entries instead of
        /// creating new ones.
        /// </summary>
        Weapon[] Weapons;
        Number[] Numbers;
        PowerUp[] PowerUps;
        Bomb[] Bombs;

        /// <summary>
        /// Seconds left in TheDiseased. It starts at 30, counts down in UpdateGameOver, and Draw
        /// shows it while it is positive.
        /// </summary>
        float TimeLimit;
        /// <summary>
        /// Set by UpdateGameOver when a match ends, or every frame in Survivor and Collector to the
        /// latest qualifying player; static, so one value is shared by all instances.
        /// </summary>
        public static string WinningPlayer;
        /// <summary>
        /// Counts seconds after GameOver turns true; at 3 the game over screen is pushed.
        /// </summary>
        float GameOverTimer;
        /// <summary>
        /// LoadContent sets this true for Numbers, TheDiseased, ArtifactHunter, Collector and King
        /// and false otherwise. Because it is static, code holding no reference to this screen can
        /// read it.
        /// </summary>
        public static bool InfinteLives;
        /// <summary>
        /// Only LoadContent sets this back to false. Once it is true, player updates stop and Draw
        /// fades in the game-over overlay.
        /// </summary>
        bool GameOver;

        /// <summary>
        /// Seconds between weapon spawns and between power-up spawns; the matching timers below
        /// count up and reset on each spawn or pickup.
        /// </summary>
        float WeaponFrequency;
        float PowerUpFrequency;
        /// <summary>
        /// Pause dimming level in [0, 1], moved by 1/32 per update.
        /// </summary>
        float pauseAlpha;
        /// <summary>
        /// Seconds of gameplay accumulated by UpdatePlayers, which only runs before game over.
        /// </summary>
        float Elapsed = 0;
        float WeaponTimer = 0;
        float NumberTimer = 0;
        float PowerUpTimer = 0;
        /// <summary>
        /// Opacity of the game-over overlay, raised by 0.02 per Draw call, so it reaches full after
        /// about 50 frames.
        /// </summary>
        float FadeIn = 0;
        /// <summary>
        /// Counts up toward the 10 seconds UpdateBombs waits before spawning a bomb; PlayerDeath
        /// sets it to 0 and a bomb delivery sets it to -5.
        /// </summary>
        float BombTimer;

        /// <summary>
        /// Twenty asteroids used only in Survivor; dead ones are revived at the start of
        /// UpdateAsteroids.
        /// </summary>
        Asteroid[] Asteroids;

        /// <summary>
        /// Created on the first load and unloaded in UnloadContent, which releases every texture
        /// and sound loaded through it.
        /// </summary>
        ContentManager Content;
        SpriteFont gameFont;
        GameBackground gameBackground;
        /// <summary>
        /// GameOverTexture covers the screen at the end of a match; BigBubbled is drawn over frozen
        /// asteroids.
        /// </summary>
        Texture2D GameOverTexture, BigBubbled;

        /// <summary>
        /// Four vertical and four horizontal barriers. Index i of each array forms one corner, and
        /// they are drawn and collide only in DeathMatch.
        /// </summary>
        Barrier[] VBarriers;
        Barrier[] HBarriers;

        /// <summary>
        /// Created in the constructor and registered as game components in LoadContent. Each
        /// explosion and smoke effect has a Hearts counterpart, which most call sites use instead
        /// when Game.Hearts is set.
        /// </summary>
        ParticleSystem Explosion, Smoke, Stars, AsteroidDebri, SmallExplosion, LargeExplosion, LargeSmoke,
            BarrierDebri, HeartsExplosion, HeartsSmoke, HeartsSmallExplosion, HeartsLargeExplosion, HeartsLargeSmoke;

        /// <summary>
        /// Floating kill messages, created near the end of LoadContent.
        /// </summary>
        TextGenerator textGenerator;

        /// <summary>
        /// Loaded in LoadContent and played only when Game.SoundEffects is set.
        /// </summary>
        SoundEffect explosion, smallExplosion, largeExplosion, AsteroidHit, StarGrabbed, NumberGrabbed, WeaponGrabbed,
            PowerUpGrabbed, BarrierHit;

        #endregion

        #region Initialization

        /// <summary>
        /// Constructor.
        /// </summary>
        public GameplayScreen()
        {
            // Each effect is a separate game component. DrawOrder 200 draws the full and large
            // explosions above the effects set to 100.
            Explosion = new ParticleSystem(Globals.Game, "Particles/ExplosionSettings");
            Explosion.DrawOrder = 200;

            Smoke = new ParticleSystem(Globals.Game, "Particles/ExplosionSmokeSettings");
            Smoke.DrawOrder = 100;

            SmallExplosion = new ParticleSystem(Globals.Game, "Particles/SmallExplosionSettings");
            SmallExplosion.DrawOrder = 100;

            LargeExplosion = new ParticleSystem(Globals.Game, "Particles/LargeExplosionSettings");
            LargeExplosion.DrawOrder = 200;

            LargeSmoke = new ParticleSystem(Globals.Game, "Particles/LargeExplosionSmokeSettings");
            LargeSmoke.DrawOrder = 100;

            HeartsExplosion = new ParticleSystem(Globals.Game, "Particles/HeartsExplosionSettings");
            HeartsExplosion.DrawOrder = 200;

            HeartsSmoke = new ParticleSystem(Globals.Game, "Particles/HeartsExplosionSmokeSettings");
            HeartsSmoke.DrawOrder = 100;

            HeartsSmallExplosion = new ParticleSystem(Globals.Game, "Particles/HeartsSmallExplosionSettings");
            HeartsSmallExplosion.DrawOrder = 100;

            HeartsLargeExplosion = new ParticleSystem(Globals.Game, "Particles/HeartsLargeExplosionSettings");
            HeartsLargeExplosion.DrawOrder = 200;

            HeartsLargeSmoke = new ParticleSystem(Globals.Game, "Particles/HeartsLargeExplosionSmokeSettings");
            HeartsLargeSmoke.DrawOrder = 100;

            BarrierDebri = new ParticleSystem(Globals.Game, "Particles/BarrierSettings");
            BarrierDebri.DrawOrder = 100;

            Stars = new ParticleSystem(Globals.Game, "Particles/StarSettings");
            Stars.DrawOrder = 100;

            AsteroidDebri = new ParticleSystem(Globals.Game, "Particles/AsteroidSettings");
            AsteroidDebri.DrawOrder = 100;

            // Transition lengths used by the screen manager's fade; Draw darkens the frame while
            // TransitionPosition is above zero.
            TransitionOnTime = TimeSpan.FromSeconds(1.5);
            TransitionOffTime = TimeSpan.FromSeconds(0.5);
        }

        /// <summary>
        /// Load graphics content for the game.
        /// </summary>
        public override void LoadContent()
        {
            // The batch belongs to the screen manager and is shared, not owned by this screen.
            spriteBatch = ScreenManager.SpriteBatch;

            // The manager is created only once, so a reloaded screen reuses it.
            if (Content == null)
                Content = new ContentManager(ScreenManager.Game.Services, "Content");

            //Orbital Arena
            if (!ScreenManager.Game.Components.Contains(Explosion))
            {
                ScreenManager.Game.Components.Add(Explosion);
                ScreenManager.Game.Components.Add(Smoke);
                ScreenManager.Game.Components.Add(SmallExplosion);
                ScreenManager.Game.Components.Add(LargeExplosion);
                ScreenManager.Game.Components.Add(LargeSmoke);
                ScreenManager.Game.Components.Add(HeartsExplosion);
                ScreenManager.Game.Components.Add(HeartsSmoke);
                ScreenManager.Game.Components.Add(HeartsSmallExplosion);
                ScreenManager.Game.Components.Add(HeartsLargeExplosion);
                ScreenManager.Game.Components.Add(HeartsLargeSmoke);
                ScreenManager.Game.Components.Add(Stars);
                ScreenManager.Game.Components.Add(AsteroidDebri);
                ScreenManager.Game.Components.Add(BarrierDebri);
            }

            gameFont = Content.Load<SpriteFont>("Fonts/GameFont");

            // Per-match state is reset here rather than in the constructor, so every load starts a
            // fresh match from these defaults before the mode overrides below.
            GameOver = false;
            WinningPlayer = string.Empty;

            TimeLimit = 30;
            MaxWeapons = 1;
            WeaponFrequency = 3;
            PowerUpFrequency = 10;
            GameOverTimer = 0;
            InfinteLives = false;
            FadeIn = 0;
            // Mayhem spawns a weapon every 0.2 s from a pool of 25, Numbers slows weapons to one
            // every 10 s, and DeathMatch halves the power-up interval to 5 s. These overrides must
            // run before the pools are sized, because Weapons takes its length from MaxWeapons.
            if (gameType == GameType.Mayhem)
            {
                WeaponFrequency = 0.2f;
                MaxWeapons = 25;
            }
            if (gameType == GameType.Numbers)
            {
                WeaponFrequency = 10f;
                InfinteLives = true;
            }
            if (gameType == GameType.DeathMatch)
            {
                PowerUpFrequency = 5;
            }

            //Orbital Arena
            VBarriers = new Barrier[]
            {
                new Barrier( Content.Load<Texture2D>("Textures/Game/VBarrier")),
                new Barrier( Content.Load<Texture2D>("Textures/Game/VBarrier")),
                new Barrier( Content.Load<Texture2D>("Textures/Game/VBarrier")),
                new Barrier( Content.Load<Texture2D>("Textures/Game/VBarrier"))
                
            };

            HBarriers = new Barrier[]
            {
                new Barrier( Content.Load<Texture2D>("Textures/Game/HBarrier")),
                new Barrier( Content.Load<Texture2D>("Textures/Game/HBarrier")),
                new Barrier( Content.Load<Texture2D>("Textures/Game/HBarrier")),
                new Barrier( Content.Load<Texture2D>("Textures/Game/HBarrier"))
            };

            // The fill loops below use the literals 100, 20, 1 and 10, so they must match these
            // array lengths.
            Weapons = new Weapon[MaxWeapons];
            PowerUps = new PowerUp[10];
            Bombs = new Bomb[1];
            Asteroids = new Asteroid[20];
            Numbers = new Number[100];

            // Retro mode only changes the texture folder; the pool setup is the same in both
            // branches.
            if (Game.RetroMode == true)
            {
                for (int i = 0; i < MaxWeapons; i++)
                    Weapons[i] = new Weapon(Content.Load<Texture2D>("Textures/Game/RetroMode/Weapon"),
                        Content.Load<Texture2D>("Textures/Game/RetroMode/WeaponBackground"));

                for (int i = 0; i < 100; i++)
                    Numbers[i] = new Number(Content.Load<Texture2D>("Textures/Game/RetroMode/Number"),
                        Content.Load<Texture2D>("Textures/Game/RetroMode/NumberBackground"));

                // Random.Next(1, 6) returns 1 through 5, so each asteroid takes one of the
                // textures Asteroid1 to Asteroid5.
                for (int i = 0; i < 20; i++)
                    Asteroids[i] = new Asteroid(Content.Load<Texture2D>("Textures/Game/RetroMode/Asteroid"
                        + Random.Next(1, 6).ToString()));

                for (int i = 0; i < 1; i++)
                    Bombs[i] = new Bomb(Content.Load<Texture2D>("Textures/Game/RetroMode/Bomb"));

                for (int i = 0; i < 10; i++)
                    PowerUps[i] = new PowerUp(Content.Load<Texture2D>("Textures/Game/RetroMode/PowerUp"),
                        Content.Load<Texture2D>("Textures/Game/RetroMode/PowerUpBackground"));
            }
            else
            {
                for (int i = 0; i < MaxWeapons; i++)
                    Weapons[i] = new Weapon(Content.Load<Texture2D>("Textures/Game/Weapon"),
                        Content.Load<Texture2D>("Textures/Game/WeaponBackground"));

                for (int i = 0; i < 100; i++)
                    Numbers[i] = new Number(Content.Load<Texture2D>("Textures/Game/Number"),
                        Content.Load<Texture2D>("Textures/Game/NumberBackground"));

                for (int i = 0; i < 20; i++)
                    Asteroids[i] = new Asteroid(Content.Load<Texture2D>("Textures/Game/Asteroid"
                        + Random.Next(1, 6).ToString()));

                for (int i = 0; i < 1; i++)
                    Bombs[i] = new Bomb(Content.Load<Texture2D>("Textures/Game/Bomb"));

                for (int i = 0; i < 10; i++)
                    PowerUps[i] = new PowerUp(Content.Load<Texture2D>("Textures/Game/PowerUp"),
                        Content.Load<Texture2D>("Textures/Game/PowerUpBackground"));
            }

            GameOverTexture = Content.Load<Texture2D>("Textures/Game/GameOver");
            BigBubbled = Content.Load<Texture2D>("Textures/Game/BigBubbled");

            //Orbital Arena
            smallExplosion = Content.Load<SoundEffect>("SoundFX/SmallExplosion");
            smallExplosion.CreateInstance();

            explosion = Content.Load<SoundEffect>("SoundFX/Explosion");
            explosion.CreateInstance();

            largeExplosion = Content.Load<SoundEffect>("SoundFX/LargeExplosion");
            largeExplosion.CreateInstance();

            AsteroidHit = Content.Load<SoundEffect>("SoundFX/Asteroid");
            AsteroidHit.CreateInstance();

            StarGrabbed = Content.Load<SoundEffect>("SoundFX/StarGrabbed");
            StarGrabbed.CreateInstance();

            WeaponGrabbed = Content.Load<SoundEffect>("SoundFX/WeaponGrabbed");
            WeaponGrabbed.CreateInstance();

            NumberGrabbed = Content.Load<SoundEffect>("SoundFX/NumberGrabbed");
            NumberGrabbed.CreateInstance();

            PowerUpGrabbed = Content.Load<SoundEffect>("SoundFX/PowerUpGrabbed");
            PowerUpGrabbed.CreateInstance();

            BarrierHit = Content.Load<SoundEffect>("SoundFX/BarrierHit");
            BarrierHit.CreateInstance();

            // The player in sorting slot i takes Colors[i], so this list needs an entry for every
            // slot index used below.
            Colors.Add(Color.Blue);
            Colors.Add(Color.Red);
            Colors.Add(Color.Yellow);
            Colors.Add(Color.Green);

            gameBackground = new GameBackground(true);
            gameBackground.LoadContent(Content);

            //Fills a list with players
            PlayerList.Clear();
            ActivePlayerList.Clear();
            // Only slots with a signed-in gamer or a temporary profile join. i stays the slot
            // index, so a player's color and start point come from the slot, not from the player's
            // place in PlayerList. Start points lie on a diagonal: slot 0 at (W/5, H/5), slot 1 at
            // (2W/5, 2H/5), and so on.
            for (int i = 0; i < PlayerSortingScreen.Players.Count; i++)
            {
                if (PlayerSortingScreen.Players[i].Gamer != null || PlayerSortingScreen.Players[i].UsingTempProfile)
                {
                    ActivePlayerList.Add(PlayerSortingScreen.Players[i]);
                    PlayerList.Add(new Player((int)PlayerSortingScreen.Players[i].ControllerIndex, Colors[i],
                        PlayerSortingScreen.Players[i].Name,
                        new Vector2((i + 1) * Game.ScreenBounds.Width / 5,
                            (i + 1) * Game.ScreenBounds.Height / 5)));
                }
            }

            // Players load their own content here, before the mode setup below moves or flags
            // them.
            foreach (Player p in PlayerList)
                p.LoadContent(Content);

            // One random player starts infected at (100, 100). Every other player lines up in a
            // column at three quarters of the screen width, spaced a fifth of the height apart by
            // list index.
            if (gameType == GameType.TheDiseased)
            {
                int i = Random.Next(0, ActivePlayerList.Count);
                PlayerList[i].Infected = true;
                PlayerList[i].Position = new Vector2(100, 100);
                InfinteLives = true;

                for (int p = 0; p < PlayerList.Count; p++)
                    if (PlayerList[p].Infected == false)
                        PlayerList[p].Position = new Vector2(Game.ScreenBounds.Width / 4 * 3,
                            (p + 1) * Game.ScreenBounds.Height / 5);
            }

            // These two modes turn on infinite lives in the same way as Numbers and TheDiseased.
            if (gameType == GameType.ArtifactHunter || gameType == GameType.Collector)
            {
                InfinteLives = true;
            }

            // Survivors start with 0 lives and line up in the same column used for uninfected
            // players in TheDiseased.
            if (gameType == GameType.Survivor)
            {
                for (int i = 0; i < PlayerList.Count; i++)
                {
                    PlayerList[i].Lives = 0;
                    PlayerList[i].Position = new Vector2(Game.ScreenBounds.Width / 4 * 3,
                            (i + 1) * Game.ScreenBounds.Height / 5);
                }
            }

            // A random player starts as king; PlayerDeath passes the crown to whoever kills the
            // king.
            if (gameType == GameType.King)
            {
                int i = Random.Next(0, ActivePlayerList.Count);
                PlayerList[i].King = true;
                InfinteLives = true;
            }

            // Blocks the loading thread for one second before the elapsed-time reset below.
            Thread.Sleep(1000);

            textGenerator = new TextGenerator(ScreenManager.SpriteBatch, ScreenManager.Font);

            // once the load has finished, we use ResetElapsedTime to tell the game's
            // timing mechanism that we have just finished a very long frame, and that
            // it should not try to catch up.
            ScreenManager.Game.ResetElapsedTime();


            // Each index pairs a 120x20 horizontal bar with a 20x120 vertical bar, placed at a
            // quarter or three quarters across and down the safe area. With SafeBounds (64, 36,
            // 1152, 648), pair 0 puts the horizontal bar at x 320, y 262 and the vertical bar at x
            // 420, y 162, so the two meet at their ends in a corner.
            HBarriers[0].Bounds = new Rectangle(Game.SafeBounds.X / 2 + Game.SafeBounds.Width / 4,
                Game.SafeBounds.Height / 4 + 100, 120, 20);
            VBarriers[0].Bounds = new Rectangle(Game.SafeBounds.X / 2 + Game.SafeBounds.Width / 4 + 100,
                Game.SafeBounds.Height / 4, 20, 120);

            HBarriers[1].Bounds = new Rectangle(Game.SafeBounds.X / 2 + Game.SafeBounds.Width / 4 * 3,
                Game.SafeBounds.Height / 4 + 100, 120, 20);
            VBarriers[1].Bounds = new Rectangle(Game.SafeBounds.X / 2 + Game.SafeBounds.Width / 4 * 3, 
                Game.SafeBounds.Height / 4, 20, 120);

            HBarriers[2].Bounds = new Rectangle(Game.SafeBounds.X / 2 + Game.SafeBounds.Width / 4,
                Game.SafeBounds.Y / 2 + Game.SafeBounds.Height / 4 * 3, 120, 20);
            VBarriers[2].Bounds = new Rectangle(Game.SafeBounds.X / 2 + Game.SafeBounds.Width / 4 + 100, 
                Game.SafeBounds.Y / 2 + Game.SafeBounds.Height / 4 * 3, 20, 120);

            HBarriers[3].Bounds = new Rectangle(Game.SafeBounds.X / 2 + Game.SafeBounds.Width / 4*3,
                Game.SafeBounds.Y / 2 + Game.SafeBounds.Height / 4 * 3,120, 20);
            VBarriers[3].Bounds = new Rectangle(Game.SafeBounds.X / 2 + Game.SafeBounds.Width / 4 * 3,
                Game.SafeBounds.Y / 2 + Game.SafeBounds.Height / 4 * 3, 20, 120);

            // In DeathMatch player i starts inside corner i, 50 pixels right of its horizontal
            // bar's left end and 50 below its vertical bar's top. This indexes the four-barrier
            // arrays, so it expects at most four players.
            if (gameType == GameType.DeathMatch)
            {
                for (int i = 0; i < ActivePlayerList.Count; i++)
                    PlayerList[i].Position = new Vector2(HBarriers[i].Bounds.X + 50,
                        VBarriers[i].Bounds.Y + 50);
            }

        }

        /// <summary>
        /// Unload graphics content used by the game.
        /// </summary>
        public override void UnloadContent()
        {
            // Releases everything loaded through this screen's content manager, including the
            // textures held by the pools and the sounds.
            Content.Unload();

            //Orbital Arena
            ScreenManager.Game.Components.Remove(Explosion);
            ScreenManager.Game.Components.Remove(Smoke);
            ScreenManager.Game.Components.Remove(SmallExplosion);
            ScreenManager.Game.Components.Remove(LargeExplosion);
            ScreenManager.Game.Components.Remove(LargeSmoke);
            ScreenManager.Game.Components.Remove(HeartsExplosion);
            ScreenManager.Game.Components.Remove(HeartsSmoke);
            ScreenManager.Game.Components.Remove(HeartsSmallExplosion);
            ScreenManager.Game.Components.Remove(HeartsLargeExplosion);
            ScreenManager.Game.Components.Remove(HeartsLargeSmoke);
            ScreenManager.Game.Components.Remove(Stars);
            ScreenManager.Game.Components.Remove(AsteroidDebri);
            ScreenManager.Game.Components.Remove(BarrierDebri);
            // Each player also owns four particle systems registered as components; removing them
            // here stops the game from updating and drawing them once this screen is gone.
            foreach (Player p in PlayerList)
            {
                ScreenManager.Game.Components.Remove(p.ProjectileExplosion);
                ScreenManager.Game.Components.Remove(p.EmitterSystem);
                ScreenManager.Game.Components.Remove(p.HeartsEmitterSystem);
                ScreenManager.Game.Components.Remove(p.HeartsProjectileExplosion);
            }

        }

        #endregion

        #region Update

        /// <summary>
        /// Updates the state of the game.
        /// </summary>
        public override void Update(GameTime gameTime, bool otherScreenHasFocus,
                                                       bool coveredByOtherScreen)
        {
            // Passing false instead of the real covered flag keeps the base screen from treating
            // this screen as hidden while a pause menu sits over it. The real flag is used only
            // for the dimming below.
            base.Update(gameTime, otherScreenHasFocus, false);

            // Gradually fade in or out depending on whether we are covered by the pause screen.
            if (coveredByOtherScreen)
                pauseAlpha = Math.Min(pauseAlpha + 1f / 32, 1);
            else
                pauseAlpha = Math.Max(pauseAlpha - 1f / 32, 0);

            // Nothing below runs while another screen has focus, which freezes the match under the
            // pause menu.
            if (IsActive)
            {
                // The win check runs before the players move, so a match ends on the state left by
                // the previous frame. Players stop updating once the match is over, but weapons,
                // power-ups, numbers and bombs keep drifting.
                UpdateGameOver(gameTime);
                gameBackground.Update(gameTime);
                textGenerator.Update(gameTime);

                if (!GameOver)
                {
                    UpdatePlayers(gameTime);
                }

                UpdateWeapons(gameTime);

                // Power-ups need the global Game.Powerups option, and this is the only place they
                // are updated, so they never appear in Survivor or Numbers.
                if (Game.Powerups && gameType != GameType.Survivor && gameType != GameType.Numbers)
                {
                    UpdatePowerUps(gameTime);
                }

                if (gameType == GameType.Numbers)
                {
                    UpdateNumbers(gameTime);
                }
                if (gameType == GameType.Collector)
                {
                    UpdateBombs(gameTime);
                }
            }
        }

        /// <summary>
        /// Does one of two jobs each frame. Once the match is over, it waits three seconds,
        /// computes accuracy and pushes the game over screen. Otherwise it checks the current
        /// mode's win condition and sets GameOver and WinningPlayer.
        /// </summary>
        public void UpdateGameOver(GameTime gameTime)
        {
            if (GameOver)
            {
                GameOverTimer += (float)gameTime.ElapsedGameTime.TotalSeconds;

                // After three seconds the final figures are written and the timer goes back to 0,
                // so the count starts again from there.
                if (GameOverTimer >= 3)
                {
                    // In TheDiseased every uninfected player is appended to the winner text, each
                    // name after a space.
                    if (gameType == GameType.TheDiseased)
                        foreach (Player p in PlayerList)
                            if (!p.Infected)
                                WinningPlayer += " " + p.Name;

                    // Accuracy is a hit percentage: 3 hits out of 12 shots gives 25. A player with
                    // no shots or no hits gets 0, which also avoids dividing by zero.
                    foreach (Player p in PlayerList)
                        if (p.ShotsFired != 0 && p.ShotsHit != 0)
                            p.Accuracy = p.ShotsHit * 100 / p.ShotsFired;
                        else
                            p.Accuracy = 0;

                    ScreenManager.AddScreen(new GameOverScreen(), Game.ControllingPlayer);
                    GameOverTimer = 0;
                }
            }

            if (!GameOver)
            {
                // Score mirrors the artifacts held. The first player in list order holding three
                // artifacts per player wins, which is 12 with four players.
                if (gameType == GameType.ArtifactHunter)
                {
                    foreach (Player p in PlayerList)
                    {
                        p.Score = p.Artifacts.Count;
                        if (p.Artifacts.Count == PlayerList.Count * 3)
                        {
                            GameOver = true;
                            WinningPlayer = p.Name;
                            break;
                        }
                    }
                }

                // TimeLimit falls by the frame time once per frame. The infected count is checked
                // after each player, so it reaches ActivePlayerList.Count only once every player
                // has been counted as infected. If time runs out first, WinningPlayer stays empty
                // here and the uninfected names are appended after the three-second wait.
                if (gameType == GameType.TheDiseased)
                {
                    TimeLimit -= (float)gameTime.ElapsedGameTime.TotalSeconds;
                    int inf = 0;
                    foreach (Player p in PlayerList)
                    {
                        if (p.Infected)
                        {
                            inf += 1;
                        }
                        if (inf == ActivePlayerList.Count)
                        {
                            GameOver = true;
                            WinningPlayer = "None! All Players were Diseased!";
                            break;
                        }
                        if (TimeLimit <= 0)
                        {
                            GameOver = true;
                            break;
                        }
                    }
                }

                // The first player in list order to reach 10 kills wins.
                if (gameType == GameType.DeathMatch || gameType == GameType.Mayhem)
                {
                    foreach (Player p in PlayerList)
                        if (p.Score >= 10)
                        {
                            GameOver = true;
                            WinningPlayer = p.Name;
                            break;
                        }
                }

                // Every living player earns one point per second alive and becomes the current
                // WinningPlayer, so after the loop it names the last living player in list order.
                // The match ends when the count of living players reaches 0, and WinningPlayer
                // still holds the name from the last frame that had a survivor.
                if (gameType == GameType.Survivor)
                {
                    int activeplayers = ActivePlayerList.Count;

                    foreach (Player p in PlayerList)
                    {
                        if (p.Alive)
                        {
                            p.Score += (float)gameTime.ElapsedGameTime.TotalSeconds;
                            WinningPlayer = p.Name;
                        }
                        else
                        {
                            activeplayers -= 1;
                        }
                        if (activeplayers == 0)
                        {
                            GameOver = true;
                        }
                    }
                }

                // A value reaching 1000 or -1000 blows the player up on the spot, resets the value
                // to 0 and scatters three numbers from that position. A living player wins only
                // when the value, cast to int, is exactly 100.
                if (gameType == GameType.Numbers)
                {
                    foreach (Player p in PlayerList)
                    {
                        if (p.Value >= 1000 || p.Value <= -1000)
                        {
                            p.Alive = false;
                            p.NeedsSpawn = true;
                            p.SpawnTimer = 0;
                            p.Value = 0;
                            Explosion.AddParticles(p.Position, Vector2.Zero);
                            Smoke.AddParticles(p.Position, Vector2.Zero);
                            LaunchNumbers(p);
                        }
                        if (p.Alive)
                        {
                            if ((int)p.Value == 100)
                            {
                                WinningPlayer = p.Name;
                                GameOver = true;
                            }
                        }
                    }
                }
                // The king earns one point per second of holding the crown, plus kills counted in
                // PlayerDeath. Reaching 120 ends the match, and if several players pass it in the
                // same frame, the last in list order is named.
                if (gameType == GameType.King)
                {
                    foreach (Player p in PlayerList)
                    {
                        if (p.King)
                            p.Score += (float)gameTime.ElapsedGameTime.TotalSeconds;
                        if (p.Score >= 120)
                        {
                            GameOver = true;
                            WinningPlayer = p.Name;
                        }
                    }
                }
                // i counts standing bases and drops by one for each fallen base as the loop goes;
                // the match ends when it reaches 1. WinningPlayer names the last player in list
                // order whose base still stands.
                if (gameType == GameType.Collector)
                {
                    int i = ActivePlayerList.Count;
                    foreach (Player p in PlayerList)
                    {
                        if (p.PlayerBase.Alive)
                        {
                            WinningPlayer = p.Name;
                        }
                        else
                        {
                            i -= 1;
                        }
                        if (i == 1)
                        {
                            GameOver = true;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Updates every player and resolves all per-player interactions in one pass: destroyer
        /// contact, bomb delivery, armed bases, artifacts, and each projectile list against
        /// players, asteroids and barriers. PlayerDeath can change other players in the middle of
        /// the pass, so players later in the list see those changes in the same frame.
        /// </summary>
        public void UpdatePlayers(GameTime gameTime)
        {
            Elapsed += (float)gameTime.ElapsedGameTime.TotalSeconds;
            //Updates All Players
            foreach (Player player in PlayerList)
            {
                player.Update(gameTime);
                // A destroyer kills any other living, non-invincible player whose 25-unit sphere
                // around its position touches the destroyer's DestroyerBounds. When both players
                // are destroyers, they kill each other.
                if (player.Destroyer)
                {
                    foreach (Player p2 in PlayerList)
                    {
                        if (player != p2)
                        {
                            BoundingSphere DestroyerBounds = new BoundingSphere(new Vector3(p2.Position, 1), 25);
                            if (p2.Alive && player.Alive && player.DestroyerBounds.Intersects(DestroyerBounds)
                                && !p2.Invincible)
                            {
                                PlayerDeath(p2, player);
                                if (p2.Destroyer)
                                {
                                    PlayerDeath(player, p2);
                                }
                            }
                        }
                    }
                }

                //Base Mode
                if (gameType == GameType.Collector)
                {
                    foreach (Player p2 in PlayerList)
                    {
                        // Delivering the bomb to a base arms that base and awards 10 points. The
                        // check skips the carrier's own base and requires the target base to
                        // still stand. BombTimer set to -5 delays the next bomb spawn to 15
                        // seconds instead of 10.
                        if (player.PlayerID != p2.PlayerBase.BaseID && player.HasBomb && p2.PlayerBase.Alive)
                    {
                        if (player.Bounds.Intersects(p2.PlayerBase.Bounds))
                        {
                            player.HasBomb = false;
                            Bombs[0].Captured = false;
                            Bombs[0].Alive = false;
                            p2.PlayerBase.BombArmed = true;
                            BombTimer = -5;
                            player.Score += 10;
                        }
                    }
                    }
                }
                // An armed base counts down by the frame time. At zero it explodes once, since the
                // Alive check stops repeats, and its owner's lives are set to 0. A living owner
                // then dies by their own hand, so PlayerDeath receives the same player as victim
                // and killer.
                if (player.PlayerBase.BombArmed == true)
                {
                    player.PlayerBase.ArmedCountdown -= (float)gameTime.ElapsedGameTime.TotalSeconds;
                    if (player.PlayerBase.Alive && player.PlayerBase.ArmedCountdown <= 0)
                    {
                        player.PlayerBase.Alive = false;
                        if (Game.Hearts)
                        {
                            HeartsLargeExplosion.AddParticles(player.PlayerBase.Position + player.PlayerBase.Center,
                                Vector2.Zero);
                            HeartsLargeSmoke.AddParticles(player.PlayerBase.Position + player.PlayerBase.Center,
                                Vector2.Zero);
                        }
                        else
                        {
                            LargeExplosion.AddParticles(player.PlayerBase.Position + player.PlayerBase.Center,
                                Vector2.Zero);
                            LargeSmoke.AddParticles(player.PlayerBase.Position + player.PlayerBase.Center,
                                Vector2.Zero);
                        }
                        if (Game.SoundEffects)
                            largeExplosion.Play();
                        player.Lives = 0;
                        if (player.Alive)
                            PlayerDeath(player, player);
                    }
                }

                //Asteroids, once a frame on the first player's turn
                if (gameType == GameType.Survivor && player == PlayerList[0])
                {
                    UpdateAsteroids(gameTime);
                }

                if (gameType == GameType.ArtifactHunter)
                {
                    foreach (Artifact a in FreeArtifacts)
                    {
                        // Free artifacts move once a frame, on the first player's turn; every
                        // player then gets its pickup check.
                        if (player == PlayerList[0])
                        {
                            Stars.AddParticles(a.Position + a.Center, Vector2.Zero);
                            a.Position += a.Velocity;

                            // Each component shrinks by about 2% of itself per frame once it is
                            // beyond ±0.3, so free artifacts slow toward a drift instead of
                            // bouncing forever.
                            if (a.Velocity.X < -0.3)
                                a.Velocity.X += a.Velocity.X / 50 * -1;
                            if (a.Velocity.X > 0.3)
                                a.Velocity.X -= a.Velocity.X / 50;

                            if (a.Velocity.Y < -0.3)
                                a.Velocity.Y += a.Velocity.Y / 50 * -1;
                            if (a.Velocity.Y > 0.3)
                                a.Velocity.Y -= a.Velocity.Y / 50;

                            // The bounce tests use the artifact's middle: X velocity flips once
                            // the point half a texture in from the left crosses either side of the
                            // screen, and Y velocity flips the same way.
                            if (a.Position.X + a.Texture.Width - a.Texture.Width / 2 >= Game.ScreenBounds.Width)
                                a.Velocity.X *= -1;
                            if (a.Position.X + a.Texture.Width / 2 <= 0)
                                a.Velocity.X *= -1;
                            if (a.Position.Y + a.Texture.Height - a.Texture.Height / 2 >= Game.ScreenBounds.Height)
                                a.Velocity.Y *= -1;
                            if (a.Position.Y + a.Texture.Height / 2 <= 0)
                                a.Velocity.Y *= -1;
                        }

                        // A living player picks up the first free artifact they overlap. The
                        // bounds start an eighth of the texture in from the top-left corner and
                        // are an eighth smaller, so a 64-pixel texture gives a 56-pixel box at
                        // offset 8.
                        if (player.Alive)
                        {
                            a.Bounds = new Rectangle((int)a.Position.X + a.Texture.Width / 8,
                            (int)a.Position.Y + a.Texture.Height / 8, a.Texture.Width - a.Texture.Width / 8,
                            a.Texture.Height - a.Texture.Height / 8);
                            if (player.Bounds.Intersects(a.Bounds))
                            {
                                if (Game.SoundEffects)
                                    StarGrabbed.Play();
                                player.Artifacts.Add(a);
                                // Removing from FreeArtifacts inside its own foreach is why the
                                // loop breaks at once, because the enumerator would throw on its
                                // next step. This also means each player takes at most one
                                // artifact per frame.
                                FreeArtifacts.Remove(a);
                                break;
                            }
                        }
                    }
                }

                //Updates all projectiles, Handles collision
                foreach (Projectile Laser in (player.Lasers))
                {
                    // Every projectile is tested against every player. The owner is skipped by
                    // comparing ProjectileID with PlayerID, and the first hit kills the projectile
                    // and breaks out, so one projectile damages at most one player.
                    foreach (Player p in PlayerList)
                    {
                        // Laser bounds are half the texture size, with the top-left placed Center
                        // before Position.
                        Laser.Bounds = new Rectangle((int)Laser.Position.X - (int)Laser.Center.X,
                            (int)Laser.Position.Y - (int)Laser.Center.Y, Laser.Texture.Width / 2,
                            Laser.Texture.Height / 2);

                        // A player dies only if their shields were already at or below 0 when hit;
                        // each laser then takes another 0.45. Starting from 1.0, lasers leave
                        // 0.55, then 0.1, then -0.35, and the fourth hit kills.
                        if (p.Alive && !p.Invincible && Laser.Alive)
                            if (p.Bounds.Intersects(Laser.Bounds))
                                if (p.PlayerID != Laser.ProjectileID)
                                {
                                    Laser.Alive = false;
                                    player.ShotsHit += 1;
                                    if (Game.Hearts)
                                        HeartsSmallExplosion.AddParticles(Laser.Position, Vector2.Zero);
                                    else
                                        SmallExplosion.AddParticles(Laser.Position, Vector2.Zero);
                                    if (p.Shields <= 0)
                                    {
                                        PlayerDeath(p, player);
                                    }
                                    else
                                    {
                                        if (Game.SoundEffects)
                                            smallExplosion.Play();
                                    }
                                    p.Shields -= .45f;
                                    break;
                                }
                    }

                    //Asteroids 
                    if (gameType == GameType.Survivor)
                    {
                        // In Survivor a laser stops at the first asteroid it hits, shrinks it by
                        // 0.75 in both dimensions, and counts toward the shooter's accuracy.
                        foreach (Asteroid A in Asteroids)
                        {
                            if (A.Alive && Laser.Alive)
                                if (A.CollisionBounds.Intersects(Laser.Bounds))
                                {
                                    AsteroidDebri.AddParticles(Laser.Position, Vector2.Zero);
                                    if (Game.SoundEffects)
                                        AsteroidHit.Play();
                                    Laser.Alive = false;
                                    A.Width -= .75f;
                                    A.Height -= .75f;
                                    player.ShotsHit += 1;
                                }
                        }
                    }

                    // Barriers block projectiles only in DeathMatch; this kills the laser on the
                    // first barrier it touches, with no extra explosion.
                    if (gameType == GameType.DeathMatch)
                    {
                        BarrierCollision(Laser, false);
                    }
                }

                foreach (Projectile Bullet in (player.Bullets))
                {
                    // Bullets follow the laser rules, but skip the bounds update once dead, take
                    // 0.35 from shields per hit, and shrink asteroids by 0.5.
                    foreach (Player p in PlayerList)
                    {
                        if (Bullet.Alive == true)
                        {
                            Bullet.Bounds = new Rectangle((int)Bullet.Position.X - (int)Bullet.Center.X,
                            (int)Bullet.Position.Y - (int)Bullet.Center.Y, Bullet.Texture.Width / 2,
                            Bullet.Texture.Height / 2);

                            if (p.Alive && !p.Invincible)
                                if (p.Bounds.Intersects(Bullet.Bounds))
                                    if (p.PlayerID != Bullet.ProjectileID)
                                    {
                                        Bullet.Alive = false;
                                        player.ShotsHit += 1;
                                        if (Game.Hearts)
                                            HeartsSmallExplosion.AddParticles(Bullet.Position, Vector2.Zero);
                                        else
                                            SmallExplosion.AddParticles(Bullet.Position, Vector2.Zero);
                                        if (p.Shields <= 0)
                                        {
                                            PlayerDeath(p, player);
                                        }
                                        else
                                        {
                                            if (Game.SoundEffects)
                                                smallExplosion.Play();
                                        }
                                        p.Shields -= .35f;
                                        break;
                                    }
                        }
                    }

                    //Asteroids 
                    if (gameType == GameType.Survivor)
                    {
                        foreach (Asteroid A in Asteroids)
                        {
                            if (A.Alive && Bullet.Alive)
                                if (A.CollisionBounds.Intersects(Bullet.Bounds))
                                {
                                    AsteroidDebri.AddParticles(Bullet.Position, Vector2.Zero);
                                    if (Game.SoundEffects)
                                        AsteroidHit.Play();
                                    Bullet.Alive = false;
                                    player.ShotsHit += 1;
                                    A.Width -= .5f;
                                    A.Height -= .5f;
                                }
                        }
                    }

                    if (gameType == GameType.DeathMatch)
                    {
                        BarrierCollision(Bullet, false);
                    }
                }

                // Bubbles do no damage: a hit player is bubbled with BubbleTimer set to 3, and a
                // hit asteroid is frozen instead of shrunk. Their bounds use the full texture size
                // rather than half.
                foreach (Projectile Bubble in (player.Bubbles))
                {
                    foreach (Player p in PlayerList)
                    {
                        if (Bubble.Alive == true)
                        {
                            Bubble.Bounds = new Rectangle((int)Bubble.Position.X - (int)Bubble.Center.X,
                                       (int)Bubble.Position.Y - (int)Bubble.Center.Y, Bubble.Texture.Width,
                                       Bubble.Texture.Height);

                            if (p.Alive && !p.Invincible)
                                if (p.Bounds.Intersects(Bubble.Bounds))
                                    if (p.PlayerID != Bubble.ProjectileID)
                                    {
                                        player.ShotsHit += 1;
                                        Bubble.Alive = false;
                                        p.Bubbled = true;
                                        p.BubbleTimer = 3;
                                        break;
                                    }
                        }

                        //Asteroids 
                        if (gameType == GameType.Survivor)
                        {
                            // The asteroid and barrier checks for bubbles sit inside the
                            // per-player loop, so they run once for each player; after the first
                            // hit, the Alive checks make the repeats do nothing.
                            foreach (Asteroid A in Asteroids)
                            {
                                if (A.Alive && !A.Frozen && Bubble.Alive)
                                    if (A.CollisionBounds.Intersects(Bubble.Bounds))
                                    {
                                        if (Game.SoundEffects)
                                            AsteroidHit.Play();
                                        Bubble.Alive = false;
                                        A.Frozen = true;
                                    }
                            }
                        }

                        if (gameType == GameType.DeathMatch)
                        {
                            BarrierCollision(Bubble, false);
                        }
                    }
                }

                foreach (Projectile R in (player.Rockets))
                {
                    // Rockets take 0.5 from shields per hit, the most of the shield-based weapons
                    // here, and shrink asteroids by 1.5.
                    foreach (Player p in PlayerList)
                    {
                        if (R.Alive == true)
                        {
                            R.Bounds = new Rectangle((int)R.Position.X - (int)R.Center.X,
                                (int)R.Position.Y - (int)R.Center.Y, R.Texture.Width / 2,
                                R.Texture.Height / 2);

                            if (p.Alive && !p.Invincible)
                                if (p.Bounds.Intersects(R.Bounds))
                                    if (p.PlayerID != R.ProjectileID)
                                    {
                                        player.ShotsHit += 1;
                                        R.Alive = false;
                                        if (Game.Hearts)
                                            HeartsSmallExplosion.AddParticles(R.Position, Vector2.Zero);
                                        else
                                            SmallExplosion.AddParticles(R.Position, Vector2.Zero);
                                        if (p.Shields <= 0)
                                        {
                                            PlayerDeath(p, player);
                                        }
                                        else
                                        {
                                            if (Game.SoundEffects)
                                                smallExplosion.Play();
                                        }
                                        p.Shields -= .5f;
                                        break;
                                    }
                        }
                    }

                    //Asteroids 
                    if (gameType == GameType.Survivor)
                    {
                        foreach (Asteroid A in Asteroids)
                        {
                            if (A.Alive && R.Alive)
                                if (A.CollisionBounds.Intersects(R.Bounds))
                                {
                                    AsteroidDebri.AddParticles(R.Position, Vector2.Zero);
                                    if (Game.SoundEffects)
                                        AsteroidHit.Play();
                                    R.Alive = false;
                                    player.ShotsHit += 1;
                                    A.Width -= 1.5f;
                                    A.Height -= 1.5f;
                                }
                        }
                    }

                    if (gameType == GameType.DeathMatch)
                    {
                        BarrierCollision(R, false);
                    }
                }

                foreach (Projectile EX in player.ExWife)
                {
                    // Ex-wife projectiles take only 0.1125 from shields per hit, a quarter of a
                    // laser's 0.45, and shrink asteroids by 0.5.
                    foreach (Player p in PlayerList)
                    {
                        if (EX.Alive == true)
                        {
                            EX.Bounds = new Rectangle((int)EX.Position.X - (int)EX.Center.X,
                                (int)EX.Position.Y - (int)EX.Center.Y, EX.Texture.Width / 2,
                                EX.Texture.Height / 2);

                            if (p.Alive && !p.Invincible)
                                if (p.Bounds.Intersects(EX.Bounds))
                                    if (p.PlayerID != EX.ProjectileID)
                                    {
                                        player.ShotsHit += 1;
                                        EX.Alive = false;
                                        if (Game.Hearts)
                                            HeartsSmallExplosion.AddParticles(EX.Position, Vector2.Zero);
                                        else
                                            SmallExplosion.AddParticles(EX.Position, Vector2.Zero);
                                        if (p.Shields <= 0)
                                        {
                                            PlayerDeath(p, player);
                                        }
                                        else
                                        {
                                            if (Game.SoundEffects)
                                                smallExplosion.Play();
                                        }
                                        p.Shields -= .1125f;
                                        break;
                                    }
                        }
                    }

                    //Asteroids 
                    if (gameType == GameType.Survivor)
                    {
                        foreach (Asteroid A in Asteroids)
                        {
                            if (A.Alive && EX.Alive)
                                if (A.CollisionBounds.Intersects(EX.Bounds))
                                {
                                    AsteroidDebri.AddParticles(EX.Position, Vector2.Zero);
                                    if (Game.SoundEffects)
                                        AsteroidHit.Play();
                                    EX.Alive = false;
                                    player.ShotsHit += 1;
                                    A.Width -= .5f;
                                    A.Height -= .5f;
                                }
                        }
                    }

                    if (gameType == GameType.DeathMatch)
                    {
                        BarrierCollision(EX, false);
                    }
                }

                foreach (Projectile Shot in (player.Shots))
                {
                    // Shots take 0.3 from shields per hit and shrink asteroids by 1.2.
                    foreach (Player p in PlayerList)
                    {
                        if (Shot.Alive == true)
                        {
                            Shot.Bounds = new Rectangle((int)Shot.Position.X - (int)Shot.Center.X,
                                (int)Shot.Position.Y - (int)Shot.Center.Y, Shot.Texture.Width / 2,
                                Shot.Texture.Height / 2);

                            if (p.Alive && !p.Invincible)
                                if (p.Bounds.Intersects(Shot.Bounds))
                                    if (p.PlayerID != Shot.ProjectileID)
                                    {
                                        player.ShotsHit += 1;
                                        Shot.Alive = false;
                                        if (Game.Hearts)
                                            HeartsSmallExplosion.AddParticles(Shot.Position, Vector2.Zero);
                                        else
                                            SmallExplosion.AddParticles(Shot.Position, Vector2.Zero);
                                        if (p.Shields <= 0)
                                        {
                                            PlayerDeath(p, player);
                                        }
                                        else
                                        {
                                            if (Game.SoundEffects)
                                                smallExplosion.Play();
                                        }
                                        p.Shields -= .3f;
                                        break;
                                    }
                        }
                    }

                    //Asteroids 
                    if (gameType == GameType.Survivor)
                    {
                        foreach (Asteroid A in Asteroids)
                        {
                            if (A.Alive && Shot.Alive)
                                if (A.CollisionBounds.Intersects(Shot.Bounds))
                                {
                                    AsteroidDebri.AddParticles(Shot.Position, Vector2.Zero);
                                    if (Game.SoundEffects)
                                        AsteroidHit.Play();
                                    Shot.Alive = false;
                                    player.ShotsHit += 1;
                                    A.Width -= 1.2f;
                                    A.Height -= 1.2f;
                                }
                        }
                    }

                    if (gameType == GameType.DeathMatch)
                    {
                        BarrierCollision(Shot, false);
                    }
                }

                // Dominator projectiles are not tested against players here. In DeathMatch they
                // bounce off barriers instead of dying: velocity reverses and Atan2 turns them to
                // face the new heading. Both loops run, so a projectile touching a vertical and a
                // horizontal bar in the same frame is reversed twice and keeps its old heading.
                if (gameType == GameType.DeathMatch)
                {
                    foreach (Projectile dom in player.Dominator)
                    {
                        dom.Bounds = new Rectangle((int)dom.Position.X - (int)dom.Center.X,
                                (int)dom.Position.Y - (int)dom.Center.Y, dom.Texture.Width / 2,
                                dom.Texture.Height / 2);

                        foreach (Barrier B in VBarriers)
                        {
                            if (dom.Alive && B.Bounds.Intersects(dom.Bounds))
                            {
                                dom.Velocity *= -1;
                                dom.Rotation = (float)(Math.Atan2(dom.Velocity.Y, dom.Velocity.X));
                                BarrierDebri.AddParticles(dom.Position, Vector2.Zero);
                            }
                        }
                        foreach (Barrier B in HBarriers)
                        {
                            if (dom.Alive && B.Bounds.Intersects(dom.Bounds))
                            {
                                dom.Velocity *= -1;
                                dom.Rotation = (float)(Math.Atan2(dom.Velocity.Y, dom.Velocity.X));
                                BarrierDebri.AddParticles(dom.Position, Vector2.Zero);
                            }
                        }
                    }
                }

                foreach (Projectile subd in (player.SubDominators))
                {
                    // Sub-dominators ignore shields: any hit on another player kills outright, and
                    // an asteroid hit shrinks the asteroid by 2.
                    foreach (Player p in PlayerList)
                    {
                        if (subd.Alive == true)
                        {
                            subd.Bounds = new Rectangle((int)subd.Position.X - (int)subd.Center.X,
                                (int)subd.Position.Y - (int)subd.Center.Y, subd.Texture.Width / 2,
                                subd.Texture.Height / 2);

                            if (p.Alive && !p.Invincible)
                                if (p.Bounds.Intersects(subd.Bounds))
                                    if (p.PlayerID != subd.ProjectileID)
                                    {
                                        player.ShotsHit += 1;
                                        subd.Alive = false;
                                        PlayerDeath(p, player);
                                        break;
                                    }
                        }
                    }

                    //Asteroids 
                    if (gameType == GameType.Survivor)
                    {
                        foreach (Asteroid A in Asteroids)
                        {
                            if (A.Alive && subd.Alive)
                                if (A.CollisionBounds.Intersects(subd.Bounds))
                                {
                                    AsteroidDebri.AddParticles(subd.Position, Vector2.Zero);
                                    if (Game.SoundEffects)
                                        AsteroidHit.Play();
                                    subd.Alive = false;
                                    player.ShotsHit += 1;
                                    A.Width -= 2f;
                                    A.Height -= 2f;
                                }
                        }
                    }

                    if (gameType == GameType.DeathMatch)
                    {
                        BarrierCollision(subd, false);
                    }
                }

                foreach (Projectile M in player.Mines)
                {
                    // A mine flagged to self-destruct explodes and dies before the player checks,
                    // so it cannot also hit anyone this frame.
                    if (M.SelfDestruct == true)
                    {
                        if (Game.SoundEffects)
                            explosion.Play();

                        if (Game.Hearts)
                        {
                            HeartsExplosion.AddParticles(M.Position, Vector2.Zero);
                            HeartsSmoke.AddParticles(M.Position, Vector2.Zero);
                        }
                        else
                        {
                            Explosion.AddParticles(M.Position, Vector2.Zero);
                            Smoke.AddParticles(M.Position, Vector2.Zero);
                        }
                        M.Alive = false;
                        M.SelfDestruct = false;
                    }

                    foreach (Player p in PlayerList)
                    {
                        if (M.Alive == true)
                        {
                            // Mine bounds are the full texture anchored at Position rather than
                            // centered. The loop stops at the first living, non-invincible player
                            // the mine overlaps, including its owner, and only a different player
                            // dies.
                            M.Bounds = new Rectangle((int)M.Position.X, (int)M.Position.Y, M.Texture.Width,
                                M.Texture.Height);

                            if (p.Alive && !p.Invincible)
                                if (p.Bounds.Intersects(M.Bounds))
                                {
                                    if (p.PlayerID != M.ProjectileID)
                                    {
                                        player.ShotsHit += 1;
                                        M.Alive = false;
                                        PlayerDeath(p, player);
                                    }
                                    break;
                                }
                        }
                    }

                    //Asteroids 
                    if (gameType == GameType.Survivor)
                    {
                        // A mine hitting an asteroid plays the full explosion and smoke and
                        // shrinks the asteroid by 0.75.
                        foreach (Asteroid A in Asteroids)
                        {
                            if (A.Alive && M.Alive)
                                if (A.CollisionBounds.Intersects(M.Bounds))
                                {
                                    if (Game.SoundEffects)
                                        explosion.Play();
                                    AsteroidDebri.AddParticles(M.Position, Vector2.Zero);
                                    if (Game.Hearts)
                                    {
                                        HeartsExplosion.AddParticles(M.Position, Vector2.Zero);
                                        HeartsSmoke.AddParticles(M.Position, Vector2.Zero);
                                    }
                                    else
                                    {
                                        Explosion.AddParticles(M.Position, Vector2.Zero);
                                        Smoke.AddParticles(M.Position, Vector2.Zero);
                                    }
                                    player.ShotsHit += 1;
                                    M.Alive = false;
                                    A.Width -= .75f;
                                    A.Height -= .75f;
                                }
                        }
                    }

                    if (gameType == GameType.DeathMatch)
                    {
                        BarrierCollision(M, false);
                    }
                }
            }
        }

        /// <summary>
        /// Kills the projectile on the first barrier it overlaps, with the barrier hit sound.
        /// Vertical barriers are checked first.
        /// </summary>
        public void BarrierCollision(Projectile p, bool AddExplosion)
        {
            foreach (Barrier B in VBarriers)
            {
                if (p.Alive && B.Bounds.Intersects(p.Bounds))
                {
                    p.Alive = false;
                    BarrierDebri.AddParticles(p.Position, Vector2.Zero);
                    if (Game.SoundEffects)
                        BarrierHit.Play();
                    // When AddExplosion is true, the full explosion and smoke are added on top of
                    // the barrier debris.
                    if (AddExplosion == true)
                    {
                        if (Game.Hearts)
                        {
                            HeartsExplosion.AddParticles(p.Position, Vector2.Zero);
                            HeartsSmoke.AddParticles(p.Position, Vector2.Zero);
                        }
                        else
                        {
                            Explosion.AddParticles(p.Position, Vector2.Zero);
                            Smoke.AddParticles(p.Position, Vector2.Zero);
                        }
                    }
                    break;
                }
            }

            // The p.Alive test makes this loop do nothing if a vertical barrier already took the
            // projectile, so at most one barrier registers per call.
            foreach (Barrier B in HBarriers)
            {
                if (p.Alive && B.Bounds.Intersects(p.Bounds))
                {
                    p.Alive = false;
                    BarrierDebri.AddParticles(p.Position, Vector2.Zero);
                    if (Game.SoundEffects)
                        BarrierHit.Play();
                    if (AddExplosion == true)
                    {
                        if (Game.Hearts)
                        {
                            HeartsExplosion.AddParticles(p.Position, Vector2.Zero);
                            HeartsSmoke.AddParticles(p.Position, Vector2.Zero);
                        }
                        else
                        {
                            Explosion.AddParticles(p.Position, Vector2.Zero);
                            Smoke.AddParticles(p.Position, Vector2.Zero);
                        }
                    }
                    break;
                }
            }
        }

        /// <summary>
        /// Drops only one artifact per death, the first in the player's list. It starts at the dead
        /// player's position with each velocity component random in [-5, 5], and the drift code in
        /// UpdatePlayers slows it from there. A player holding no artifacts drops nothing.
        /// </summary>
        public void LaunchArtifacts(Player p)
        {
            if (p.Artifacts.Count >= 1)
            {
                FreeArtifacts.Add(p.Artifacts[0]);
                FreeArtifacts[FreeArtifacts.Count - 1].Velocity = new Vector2(
                    5 * MathHelper.Lerp(1, -1, (float)Random.NextDouble()),
                    5 * MathHelper.Lerp(1, -1, (float)Random.NextDouble()));
                FreeArtifacts[FreeArtifacts.Count - 1].Position = p.Position;
                p.Artifacts.RemoveAt(0);
            }
        }

        /// <summary>
        /// Scatters up to three numbers from the player's position by reviving the first dead
        /// entries in the pool; if fewer than three slots are free, it launches only what it finds.
        /// </summary>
        public void LaunchNumbers(Player p)
        {
            for (int i = 0; i < 3; i++)
            {
                foreach (Number N in Numbers)
                {
                    if (N.Alive == false)
                    {
                        N.Alive = true;
                        // Random.Next(-7, 7) yields -7 to 6, and 0 is remapped to -1. So -1 comes
                        // up twice as often as each other value, and this spawn never produces 0.
                        N.Value = Random.Next(-7, 7);
                        if (N.Value == 0)
                            N.Value -= 1;
                        N.Operator = Operators[Random.Next(0, 4)];
                        N.Position = p.Position;
                        N.Velocity = new Vector2(5 * MathHelper.Lerp(1, -1, (float)Random.NextDouble()),
                                5 * MathHelper.Lerp(1, -1, (float)Random.NextDouble()));
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// p is the victim and p2 the killer; they are the same player when an armed base explodes.
        /// The effects common to every mode run first, then each mode's own consequences.
        /// </summary>
        public void PlayerDeath(Player p, Player p2)
        {
            textGenerator.AddText("Take that " + p.Name + "!", p.Position);
            p.Alive = false;
            p.NeedsSpawn = true;
            p.SpawnTimer = 0;

            // Dying drops any active power-up.
            p.CurrentPowerUp = Player.PowerUp.None;
            if (Game.SoundEffects)
                explosion.Play();

            if (Game.Hearts)
            {
                HeartsExplosion.AddParticles(p.Position, Vector2.Zero);
                HeartsSmoke.AddParticles(p.Position, Vector2.Zero);
            }
            else
            {
                Explosion.AddParticles(p.Position, Vector2.Zero);
                Smoke.AddParticles(p.Position, Vector2.Zero);
            }

            if (gameType == GameType.ArtifactHunter)
            {
                LaunchArtifacts(p);
            }

            if (gameType == GameType.TheDiseased)
            {
                // Infection spreads to anyone killed by an infected player.
                if (p2.Infected)
                    p.Infected = true;
            }

            if (gameType == GameType.DeathMatch || gameType == GameType.Mayhem)
            {
                p2.Score += 1;
            }
            if (gameType == GameType.Numbers)
            {
                LaunchNumbers(p);
            }
            if (gameType == GameType.Collector)
            {
                // A carrier who dies loses the bomb, which is removed from play. BombTimer
                // restarts from 0, so the next bomb appears after 10 seconds, not the 15 that
                // follow a delivery.
                if (p.HasBomb)
                {
                    Bombs[0].Captured = false;
                    Bombs[0].Alive = false;
                    p.HasBomb = false;
                    BombTimer = 0;
                }
            }
            if (gameType == GameType.King)
            {
                // A king scores one point per kill, and killing the king takes the crown. When the
                // king is both victim and killer, the crown is cleared and then given back to the
                // same player.
                if (p2.King)
                {
                    p2.Score += 1;
                }
                if (p.King)
                {
                    p.King = false;
                    p2.King = true;
                }
            }
        }

        /// <summary>
        /// Moves live weapon pickups and revives dead ones. When WeaponTimer passes
        /// WeaponFrequency, every dead slot would qualify, but the first spawn resets the timer, so
        /// only one weapon spawns per interval.
        /// </summary>
        public void UpdateWeapons(GameTime gameTime)
        {
            WeaponTimer += (float)gameTime.ElapsedGameTime.TotalSeconds;
            foreach (Weapon W in Weapons)
            {
                if (W.Alive)
                {
                    // Alpha swings between about 0 and 1 by FadeIncrement each frame, which makes
                    // the background pulse.
                    W.Alpha += W.FadeIncrement;
                    if (W.Alpha >= 0.99f)
                        W.FadeIncrement *= -1;
                    if (W.Alpha <= 0.01f)
                        W.FadeIncrement *= -1;

                    W.Position += W.Velocity;
                    // A pickup dies once its position leaves the screen rectangle.
                    if (!Game.ScreenBounds.Contains(new Point((int)W.Position.X, (int)W.Position.Y)))
                    {
                        W.Alive = false;
                    }
                }
                else
                {
                    if (WeaponTimer >= WeaponFrequency)
                    {
                        W.Alive = true;
                        // Random.Next(0, 8) picks one of eight type values, 0 to 7; on pickup the
                        // same number is cast to Player.Weapon.
                        W.type = (Weapon.Type)Random.Next(0, 8);
                        W.Name = W.type.ToString();
                        // Loc is 1 to 4 and picks the right, left, top or bottom edge. The pickup
                        // starts on that edge between 10% and 90% along it and moves inward at 1
                        // to 5 pixels per frame. The spawn frame skips the move and the bounds
                        // test, so by the next test it has already stepped inside.
                        int Loc = Random.Next(1, 5);

                         //Right 
                        if (Loc == 1)
                        {
                            W.Position = new Vector2(Game.ScreenBounds.Right,
                                MathHelper.Lerp(Game.ScreenBounds.Height * .1f, Game.ScreenBounds.Height * .9f,
                                (float)Random.NextDouble()));
                            W.Velocity = new Vector2(MathHelper.Lerp(-1, -5, (float)Random.NextDouble()), 0);
                        }

                        // Left
                        if (Loc == 2)
                        {
                            W.Position = new Vector2(Game.ScreenBounds.Left,
                                MathHelper.Lerp(Game.ScreenBounds.Height * .1f, Game.ScreenBounds.Height * .9f,
                                (float)Random.NextDouble()));
                            W.Velocity = new Vector2(MathHelper.Lerp(1, 5, (float)Random.NextDouble()), 0);
                        }

                        //Top
                        if (Loc == 3)
                        {
                            W.Position = new Vector2(MathHelper.Lerp(Game.ScreenBounds.Width * .1f,
                                Game.ScreenBounds.Width * .9f, (float)Random.NextDouble()), Game.ScreenBounds.Top);
                            W.Velocity = new Vector2(0, MathHelper.Lerp(1, 5, (float)Random.NextDouble()));
                        }
                        else
                        {
                            //Bottom
                            if (Loc == 4)
                            {
                                W.Position = new Vector2(MathHelper.Lerp(Game.ScreenBounds.Width * .1f,
                                    Game.ScreenBounds.Width * .9f, (float)Random.NextDouble()), Game.ScreenBounds.Bottom);
                                W.Velocity = new Vector2(0, MathHelper.Lerp(-1, -5, (float)Random.NextDouble()));
                            }
                        }
                        WeaponTimer = 0;
                    }
                }

                foreach (Player p in PlayerList)
                {
                    // Weapon, power-up and number bounds are half the texture size, shifted left
                    // from Position by half of Center.X and up by a quarter of it.
                    W.Bounds = new Rectangle((int)W.Position.X - (int)W.Center.X / 2,
                        (int)W.Position.Y - (int)W.Center.X / 4,
                        W.Texture.Width / 2, W.Texture.Height / 2);

                    if (W.Alive && p.Alive)
                    {
                        if (p.Bounds.Intersects(W.Bounds))
                        {
                            // A player already holding this weapon type leaves the pickup alone,
                            // so it keeps drifting for others. A pickup also resets WeaponTimer,
                            // which delays the next spawn by a full interval.
                            if (p.CurrentWeapon != (Player.Weapon)W.type)
                            {
                                if (Game.SoundEffects)
                                    WeaponGrabbed.Play();
                                W.Alive = false;
                                p.CurrentWeapon = (Player.Weapon)W.type;
                                WeaponTimer = 0;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Manages Collector's single bomb, which drifts in from an edge like a pickup and is
        /// carried by the first living player to touch it. A new bomb spawns only when BombTimer is
        /// at 10 or more and the bomb is not captured.
        /// </summary>
        public void UpdateBombs(GameTime gameTime)
        {
            BombTimer += (float)gameTime.ElapsedGameTime.TotalSeconds;
            foreach (Bomb B in Bombs)
            {
                if (B.Alive)
                {
                    B.Position += B.Velocity;
                    if (!Game.ScreenBounds.Contains(new Point((int)B.Position.X, (int)B.Position.Y)))
                    {
                        B.Alive = false;
                    }
                }
                else
                {
                    if (BombTimer >= 10 && B.Captured == false)
                    {
                        B.Alive = true;
                        int Loc = Random.Next(1, 5);

                        //Right 
                        if (Loc == 1)
                        {
                            B.Position = new Vector2(Game.ScreenBounds.Right,
                                MathHelper.Lerp(Game.ScreenBounds.Height * .1f, Game.ScreenBounds.Height * .9f,
                                (float)Random.NextDouble()));
                            B.Velocity = new Vector2(MathHelper.Lerp(-1, -5, (float)Random.NextDouble()), 0);
                        }

                        // Left
                        if (Loc == 2)
                        {
                            B.Position = new Vector2(Game.ScreenBounds.Left,
                                MathHelper.Lerp(Game.ScreenBounds.Height * .1f, Game.ScreenBounds.Height * .9f,
                                (float)Random.NextDouble()));
                            B.Velocity = new Vector2(MathHelper.Lerp(1, 5, (float)Random.NextDouble()), 0);
                        }

                        //Top
                        if (Loc == 3)
                        {
                            B.Position = new Vector2(MathHelper.Lerp(Game.ScreenBounds.Width * .1f,
                                Game.ScreenBounds.Width * .9f, (float)Random.NextDouble()), Game.ScreenBounds.Top);
                            B.Velocity = new Vector2(0, MathHelper.Lerp(1, 5, (float)Random.NextDouble()));
                        }
                        else
                        {
                            //Bottom
                            if (Loc == 4)
                            {
                                B.Position = new Vector2(MathHelper.Lerp(Game.ScreenBounds.Width * .1f,
                                    Game.ScreenBounds.Width * .9f, (float)Random.NextDouble()), Game.ScreenBounds.Bottom);
                                B.Velocity = new Vector2(0, MathHelper.Lerp(-1, -5, (float)Random.NextDouble()));
                            }
                        }
                        BombTimer = 0;
                    }
                }

                foreach (Player p in PlayerList)
                {
                    B.Bounds = new Rectangle((int)B.Position.X - (int)B.Center.X / 2,
                        (int)B.Position.Y - (int)B.Center.X / 2,
                        B.Texture.Width / 2, B.Texture.Height / 2);

                    // A captured bomb stays Alive but Draw skips it, and this check ignores
                    // captured bombs, so only one player can hold it.
                    if (B.Alive && !B.Captured && p.Alive)
                    {
                        if (p.Bounds.Intersects(B.Bounds))
                        {
                            B.Captured = true;
                            p.HasBomb = true;

                        }
                    }
                }
            }
        }

        /// <summary>
        /// Power-ups use the same drift-and-pickup scheme as weapons. Types come from
        /// Random.Next(1, 5), values 1 to 4, so type value 0 never spawns.
        /// </summary>
        public void UpdatePowerUps(GameTime gameTime)
        {
            PowerUpTimer += (float)gameTime.ElapsedGameTime.TotalSeconds;
            foreach (PowerUp PU in PowerUps)
            {
                if (PU.Alive)
                {
                    PU.Alpha += PU.FadeIncrement;
                    if (PU.Alpha >= 0.99f)
                        PU.FadeIncrement *= -1;
                    if (PU.Alpha <= 0.01f)
                        PU.FadeIncrement *= -1;

                    PU.Position += PU.Velocity;
                    if (!Game.ScreenBounds.Contains(new Point((int)PU.Position.X, (int)PU.Position.Y)))
                    {
                        PU.Alive = false;
                    }
                }
                else
                {
                    if (PowerUpTimer >= PowerUpFrequency)
                    {
                        PU.Alive = true;
                        PU.type = (PowerUp.Type)Random.Next(1, 5);
                        PU.Name = PU.type.ToString();
                        int Loc = Random.Next(1, 5);

                        //Right 
                        if (Loc == 1)
                        {
                            PU.Position = new Vector2(Game.ScreenBounds.Right,
                                MathHelper.Lerp(Game.ScreenBounds.Height * .1f, Game.ScreenBounds.Height * .9f,
                                (float)Random.NextDouble()));
                            PU.Velocity = new Vector2(MathHelper.Lerp(-1, -5, (float)Random.NextDouble()), 0);
                        }

                        // Left
                        if (Loc == 2)
                        {
                            PU.Position = new Vector2(Game.ScreenBounds.Left,
                                MathHelper.Lerp(Game.ScreenBounds.Height * .1f, Game.ScreenBounds.Height * .9f,
                                (float)Random.NextDouble()));
                            PU.Velocity = new Vector2(MathHelper.Lerp(1, 5, (float)Random.NextDouble()), 0);
                        }

                        //Top
                        if (Loc == 3)
                        {
                            PU.Position = new Vector2(MathHelper.Lerp(Game.ScreenBounds.Width * .1f,
                                Game.ScreenBounds.Width * .9f, (float)Random.NextDouble()), Game.ScreenBounds.Top);
                            PU.Velocity = new Vector2(0, MathHelper.Lerp(1, 5, (float)Random.NextDouble()));
                        }
                        else
                        {
                            //Bottom
                            if (Loc == 4)
                            {
                                PU.Position = new Vector2(MathHelper.Lerp(Game.ScreenBounds.Width * .1f,
                                    Game.ScreenBounds.Width * .9f, (float)Random.NextDouble()), Game.ScreenBounds.Bottom);
                                PU.Velocity = new Vector2(0, MathHelper.Lerp(-1, -5, (float)Random.NextDouble()));
                            }
                        }
                        PowerUpTimer = 0;
                    }
                }

                foreach (Player p in PlayerList)
                {
                    PU.Bounds = new Rectangle((int)PU.Position.X - (int)PU.Center.X / 2,
                        (int)PU.Position.Y - (int)PU.Center.X / 4,
                        PU.Texture.Width / 2, PU.Texture.Height / 2);

                    if (p.Alive && PU.Alive)
                    {
                        if (p.Bounds.Intersects(PU.Bounds))
                        {
                            // A player with the same power-up already active ignores the pickup.
                            // ExtraLife adds a life and keeps the current power-up; any other type
                            // replaces it and sets the player's PowerUpTimer to 10. Both paths
                            // reset the spawn timer.
                            if (p.CurrentPowerUp != (Player.PowerUp)PU.type)
                            {
                                if (Game.SoundEffects)
                                    PowerUpGrabbed.Play();
                                if (PU.type == PowerUp.Type.ExtraLife)
                                {
                                    p.Lives += 1;
                                    PowerUpTimer = 0;
                                }
                                else
                                {
                                    p.CurrentPowerUp = (Player.PowerUp)PU.type;
                                    p.PowerUpTimer = 10;
                                    PowerUpTimer = 0;
                                }
                                PU.Alive = false;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Numbers spawn every half second into a dead slot of the 100-entry pool and drift like
        /// pickups.
        /// </summary>
        public void UpdateNumbers(GameTime gameTime)
        {
            NumberTimer += (float)gameTime.ElapsedGameTime.TotalSeconds;
            foreach (Number N in Numbers)
            {
                if (N.Alive)
                {
                    N.Alpha += N.FadeIncrement;
                    if (N.Alpha >= 0.99f)
                        N.FadeIncrement *= -1;
                    if (N.Alpha <= 0.01f)
                        N.FadeIncrement *= -1;

                    N.Position += N.Velocity;
                    if (!Game.ScreenBounds.Contains(new Point((int)N.Position.X, (int)N.Position.Y)))
                    {
                        N.Alive = false;
                    }
                }
                else
                {
                    if (NumberTimer >= .5)
                    {
                        N.Alive = true;
                        N.Value = Random.Next(-7, 7);
                        if (N.Value == 0)
                            N.Value -= 1;
                        N.Operator = Operators[Random.Next(0, 4)];
                        int Loc = Random.Next(1, 5);

                        //Right 
                        if (Loc == 1)
                        {
                            N.Position = new Vector2(Game.ScreenBounds.Right,
                                MathHelper.Lerp(Game.ScreenBounds.Height * .1f, Game.ScreenBounds.Height * .9f,
                                (float)Random.NextDouble()));
                            N.Velocity = new Vector2(MathHelper.Lerp(-1, -5, (float)Random.NextDouble()), 0);
                        }

                        // Left
                        if (Loc == 2)
                        {
                            N.Position = new Vector2(Game.ScreenBounds.Left,
                                MathHelper.Lerp(Game.ScreenBounds.Height * .1f, Game.ScreenBounds.Height * .9f,
                                (float)Random.NextDouble()));
                            N.Velocity = new Vector2(MathHelper.Lerp(1, 5, (float)Random.NextDouble()), 0);
                        }

                        //Top
                        if (Loc == 3)
                        {
                            N.Position = new Vector2(MathHelper.Lerp(Game.ScreenBounds.Width * .1f,
                                Game.ScreenBounds.Width * .9f, (float)Random.NextDouble()), Game.ScreenBounds.Top);
                            N.Velocity = new Vector2(0, MathHelper.Lerp(1, 5, (float)Random.NextDouble()));
                        }
                        else
                        {
                            //Bottom
                            if (Loc == 4)
                            {
                                N.Position = new Vector2(MathHelper.Lerp(Game.ScreenBounds.Width * .1f,
                                    Game.ScreenBounds.Width * .9f, (float)Random.NextDouble()), Game.ScreenBounds.Bottom);
                                N.Velocity = new Vector2(0, MathHelper.Lerp(-1, -5, (float)Random.NextDouble()));
                            }
                        }
                        NumberTimer = 0;
                    }
                }

                foreach (Player p in PlayerList)
                {
                    N.Bounds = new Rectangle((int)N.Position.X - (int)N.Center.X / 2,
                        (int)N.Position.Y - (int)N.Center.X / 4,
                        N.Texture.Width / 2, N.Texture.Height / 2);

                    if (p.Alive && N.Alive)
                    {
                        if (p.Bounds.Intersects(N.Bounds))
                        {
                            if (Game.SoundEffects)
                                NumberGrabbed.Play();
                            N.Alive = false;
                            // The operator applies the number to the player's running value: a
                            // value of 12 taking "x -3" becomes -36, and then taking "- -7"
                            // becomes -29.
                            switch (N.Operator)
                            {
                                case "+ ":
                                    p.Value += N.Value;
                                    break;
                                case "- ":
                                    p.Value -= N.Value;
                                    break;
                                case "x ":
                                    p.Value *= N.Value;
                                    break;
                                case "/ ":
                                    if (N.Value != 0)
                                        p.Value /= N.Value;
                                    break;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Called once per frame in Survivor. Dead asteroids are revived at once left of centre: x
        /// is half the width minus 200 to 499, y is the centre plus -300 to 299, and each velocity
        /// component lies in [-0.5, 0.5].
        /// </summary>
        public void UpdateAsteroids(GameTime gameTime)
        {
            float RotationSpeed = .005f;

            foreach (Asteroid A in Asteroids)
            {
                if (A.Alive == false)
                {
                    A.Alive = true;
                    A.Position = new Vector2(Game.ScreenBounds.Width / 2 - Random.Next(200, 500),
                        Game.ScreenBounds.Height / 2 + Random.Next(-300, 300));
                    A.Velocity = new Vector2(MathHelper.Lerp(.5f, -.5f, (float)Random.NextDouble()),
                        MathHelper.Lerp(.5f, -.5f, (float)Random.NextDouble()));
                }

                if (A.Frozen == false)
                {
                    A.Position += A.Velocity;
                    A.Rotation += RotationSpeed;
                    // Flipping RotationSpeed after each moving asteroid makes neighbours in the
                    // array spin in opposite directions.
                    RotationSpeed *= -1;
                    // Unfrozen asteroids grow by 0.008 per frame in both dimensions, which the
                    // weapon hits in UpdatePlayers shrink.
                    A.Height += (.008f);
                    A.Width += (.008f);
                    A.DrawingBounds = new Rectangle((int)A.Position.X, (int)A.Position.Y,
                        (int)A.Width, (int)A.Height);
                    // CollisionBounds is centered on Position and trims a sixth of the size from
                    // each side: with a width of 90 it starts 30 left of Position and is 60 wide.
                    A.CollisionBounds = new Rectangle((int)A.Position.X - (int)A.Width / 2 +
                        (int)A.Width / 6, (int)A.Position.Y - (int)A.Height / 2 +
                        (int)A.Height / 6, (int)A.Width - (int)A.Width / 3, (int)A.Height - (int)A.Height / 3);

                    //Left and Right
                    if (A.Position.X + A.Width - A.Width >= Game.ScreenBounds.Width)
                        A.Velocity.X *= -1;
                    // The right and bottom tests reduce to comparing Position with the screen
                    // size. The left and top tests let the asteroid pass a quarter of its size
                    // beyond zero before it turns.
                    if (A.Position.X + A.Width / 4 <= 0)
                        A.Velocity.X *= -1;

                    //Top and Bottom
                    if (A.Position.Y + A.Height - A.Height >= Game.ScreenBounds.Height)
                        A.Velocity.Y *= -1;
                    if (A.Position.Y + A.Height / 4 <= 0)
                        A.Velocity.Y *= -1;

                    // An asteroid kills only the first living player it touches each frame. It
                    // does so directly rather than through PlayerDeath, so no respawn flag or kill
                    // message is set.
                    foreach (Player p in PlayerList)
                    {
                        if (p.Alive && p.Bounds.Intersects(A.CollisionBounds))
                        {
                            p.Alive = false;
                            Explosion.AddParticles(p.Position, Vector2.Zero);
                            Smoke.AddParticles(p.Position, Vector2.Zero);
                            if (Game.SoundEffects)
                                explosion.Play();
                            break;
                        }
                    }
                }
                else
                {
                    // A frozen asteroid stays in place until FrozenTimer runs out, then thaws and
                    // resets the timer to 15 for its next freeze.
                    if (A.Frozen)
                    {
                        A.FrozenTimer -= (float)gameTime.ElapsedGameTime.TotalSeconds;
                        if (A.FrozenTimer <= 0)
                        {
                            A.FrozenTimer = 15;
                            A.Frozen = false;
                        }
                    }
                }
            }
        }
        #endregion

        #region Handle Input
        /// <summary>
        /// Handles user input.
        /// </summary>
        public override void HandleInput(InputState input)
        {
            // Checks each active player's own pad. The first player who presses pause, or whose
            // pad was connected last frame but not now, stops the loop, so at most one pause menu
            // opens per frame.
            foreach (PlayerData p in ActivePlayerList)
            {
                GamePadState gamepadState = input.CurrentGamePadStates[(int)p.ControllerIndex];

                bool gamePadDisconnected = !gamepadState.IsConnected &&
                    input.GamePadWasConnected[(int)p.ControllerIndex];
                
                if (input.IsPauseGame(p.ControllerIndex) || gamePadDisconnected)
                {
                    // A player with an empty name stops the loop without opening the menu.
                    if (p.Name != string.Empty)
                        ScreenManager.AddScreen(new PauseMenuScreen(), p.ControllerIndex);
                    break;
                }
            }
        }

        #endregion

        #region Draw

        /// <summary>
        /// Draws the game from background to foreground.
        /// </summary>
        public override void Draw(GameTime gameTime)
        {
            // The first pass draws everything beneath the players: background, DeathMatch
            // barriers, pickups, bombs, numbers, asteroids and the TheDiseased countdown.
            spriteBatch.Begin();
            gameBackground.Draw(spriteBatch);

            if (gameType == GameType.DeathMatch)
            {
                foreach (Barrier B in VBarriers)
                {
                    spriteBatch.Draw(B.Texture, B.Bounds, null, Color.White, 0, Vector2.Zero, SpriteEffects.None, 1);
                }
                foreach (Barrier B in HBarriers)
                {
                    spriteBatch.Draw(B.Texture, B.Bounds, null, Color.White, 0, Vector2.Zero, SpriteEffects.None, 1);
                }
            }

            foreach (Weapon W in Weapons)
            {
                if (W.Alive)
                {
                    // Each pickup draws a pulsing background at 0.8 scale centered on Position,
                    // then the icon at 0.85, then the name label offset by the texture's Center.
                    spriteBatch.Draw(W.Background, W.Position, null, Color.White * W.Alpha, 0,
                       new Vector2(W.Background.Width / 2, W.Background.Height / 2), .8f, SpriteEffects.None, 1);
                    spriteBatch.Draw(W.Texture, W.Position, null, Color.White, 0,
                        W.Center, .85f, SpriteEffects.None, 1);
                    spriteBatch.DrawString(ScreenManager.SmallFont, W.Name,
                        new Vector2(W.Position.X + W.Center.X - ScreenManager.SmallFont.MeasureString(W.Name).X / 2,
                        W.Position.Y + W.Center.Y - ScreenManager.SmallFont.MeasureString(W.Name).Y / 2),
                        Color.White, 0, W.Center, .9f, SpriteEffects.None, 1);
                }
            }

            foreach (Bomb B in Bombs)
            {
                if (B.Alive)
                {
                    if (B.Captured == false)
                    {
                        spriteBatch.Draw(B.Texture, B.Position, null, Color.White, 0,
                        B.Center, .75f, SpriteEffects.None, 1);
                    }
                }
            }

            foreach (PowerUp PU in PowerUps)
            {
                if (PU.Alive)
                {
                    spriteBatch.Draw(PU.Background, PU.Position, null, Color.White * PU.Alpha, 0,
                        new Vector2(PU.Background.Width / 2, PU.Background.Height / 2), .8f, SpriteEffects.None, 1);
                    spriteBatch.Draw(PU.Texture, PU.Position, null, Color.White, 0,
                        PU.Center, .85f, SpriteEffects.None, 1);
                    spriteBatch.DrawString(ScreenManager.SmallFont, PU.Name,
                        new Vector2(PU.Position.X + PU.Center.X - ScreenManager.SmallFont.MeasureString(PU.Name).X / 2,
                        PU.Position.Y + PU.Center.Y - ScreenManager.SmallFont.MeasureString(PU.Name).Y / 2),
                        Color.White, 0, PU.Center, .9f, SpriteEffects.None, 1);
                }
            }
            
            foreach (Number N in Numbers)
            {
                if (N.Alive)
                {
                    spriteBatch.Draw(N.Background, N.Position, null, Color.White * N.Alpha, 0,
                        new Vector2(N.Background.Width / 2, N.Background.Height / 2), .8f, SpriteEffects.None, 1);
                    spriteBatch.Draw(N.Texture, N.Position, null, Color.White, 0,
                        N.Center, .85f, SpriteEffects.None, 1);
                    spriteBatch.DrawString(ScreenManager.SmallFont, N.Operator + N.Value.ToString(),
                        new Vector2(N.Position.X + N.Center.X - ScreenManager.SmallFont.MeasureString(N.Value.ToString()
                        + N.Operator).X/2, N.Position.Y + N.Center.Y - 
                        ScreenManager.SmallFont.MeasureString(N.Value.ToString() + N.Operator).Y/2),
                        Color.White, 0, N.Center, .9f, SpriteEffects.None, 1);
                }
            }

            foreach (Asteroid A in Asteroids)
            {
                if (A.Alive)
                {
                    // Asteroids draw into DrawingBounds, so their grown or shrunk Width and Height
                    // set the drawn size. A frozen asteroid gets the bubble overlay in the same
                    // rectangle and rotation.
                    spriteBatch.Draw(A.Texture, A.DrawingBounds, null, Color.White, A.Rotation, A.Center, SpriteEffects.None, 1);
                    if (A.Frozen)
                    {
                        spriteBatch.Draw(BigBubbled, A.DrawingBounds, null, Color.White, A.Rotation, A.Center, SpriteEffects.None, 1);
                    }
                }
            }

            if (gameType == GameType.TheDiseased && TimeLimit > 0)
            {
                // Seconds are truncated for display, so 4.9 shows as 4.
                int time = (int)TimeLimit;
                spriteBatch.DrawString(gameFont, time.ToString(),
                    new Vector2(Game.ScreenBounds.Width / 2,
                    Game.ScreenBounds.Height - Game.ScreenBounds.Height / 6),
                    Color.White);
            }

            spriteBatch.End();

            // Players draw between two SpriteBatch passes because Player.Draw takes the batch and
            // begins and ends its own.
            foreach (Player p in PlayerList)
            {
                p.Draw(gameTime, spriteBatch);
            }

            // The second pass draws over the players: free artifacts, kill text and the game-over
            // overlay.
            spriteBatch.Begin();

            foreach (Artifact a in FreeArtifacts)
            {
                // An artifact with zero velocity is not drawn.
                if (a.Velocity != Vector2.Zero)
                    spriteBatch.Draw(a.Texture, a.Bounds, Color.White);
            }

            textGenerator.Draw(spriteBatch);

            if (GameOver)
            {
                if (FadeIn < 1)
                {
                    FadeIn += 0.02f;
                }
                spriteBatch.Draw(GameOverTexture, Game.ScreenBounds, Color.White * FadeIn);
            }

            spriteBatch.End();

            // If the game is transitioning on or off, fade it out to black.
            if (TransitionPosition > 0 || pauseAlpha > 0)
            {
                // The Lerp blends the transition darkness toward full black by half the pause
                // level. Fully paused with no transition gives alpha 0.5, and a half-finished
                // transition with TransitionAlpha 0.5 and no pause also gives 0.5.
                float alpha = MathHelper.Lerp(1f - TransitionAlpha, 1f, pauseAlpha / 2);

                ScreenManager.FadeBackBufferToBlack(alpha);
            }

        }
        #endregion

        /// <summary>
        /// The game modes; LoadContent, UpdateGameOver, PlayerDeath and the update and draw code
        /// branch on these values.
        /// </summary>
        public enum GameType
        {
            DeathMatch,
            TheDiseased,
            ArtifactHunter,
            Mayhem,
            Survivor,
            Numbers,
            King,
            Collector
        }
    }
}
