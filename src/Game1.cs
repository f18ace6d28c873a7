/*
 * Loads and draws eight game-type descriptions and sets up the game shell: the window, the shared
 * settings and the first screens. GameTypeDescriptionManager fills a list of picture and text
 * pairs in LoadContent, and Draw then shows the entry at a given index inside a fixed box. Game
 * sets a 1280x720 back buffer and registers a ScreenManager component. It then pushes a background
 * screen and a start screen and holds static settings that other screens read. When a signed-in
 * gamer signs out during play, it sends everyone back to the main menu. Globals.Main creates the
 * game, runs it and disposes it when Run returns.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace Orbital_Arena
{
    /// <summary>
    /// LoadContent must run before Draw, because Draw reads GameTypes, Background, Bounds and Font,
    /// and all of these are set only there.
    /// </summary>
    public class GameTypeDescriptionManager
    {
        /// <summary>
        /// The list position of each entry is the index that Draw's Number selects, so the order of
        /// the Add calls below is significant.
        /// </summary>
        public List<GameTypeDescription> GameTypes = new List<GameTypeDescription>();
        public Texture2D Background;
        /// <summary>
        /// Set in LoadContent to x 700, y 244, width 300 and height 330, and every picture and text
        /// position in Draw is derived from it.
        /// </summary>
        public Rectangle Bounds;
        public SpriteFont Font;
        /// <summary>
        /// Appends to GameTypes rather than replacing it, so indices 0 to 7 always refer to the
        /// first eight entries added to this manager.
        /// </summary>
        public void LoadContent(ContentManager Content)
        {
            GameTypeDescription StarCollector = new GameTypeDescription(Content.Load<Texture2D>("Textures/GameTypes/GT1"),
                                                    "Kill other players to free\nup the stars they contain!\nEach Player starts with 3,\ncollect all of them to win!");
            GameTypeDescription DropDeath = new GameTypeDescription(Content.Load<Texture2D>("Textures/GameTypes/GT2"),
                                                    "Self explanatory, first\nplayer to 10 kills wins!");
            GameTypeDescription Diseased = new GameTypeDescription(Content.Load<Texture2D>("Textures/GameTypes/GT3"),
                                                    "Watch out for the deseased\nplayers! Survive for 30\nseconds to win!");
            GameTypeDescription Frenzy = new GameTypeDescription(Content.Load<Texture2D>("Textures/GameTypes/GT4"),
                                                    "SO MANY WEAPONS! First\nplayer to 10 kills wins!");
            GameTypeDescription Debris = new GameTypeDescription(Content.Load<Texture2D>("Textures/GameTypes/GT5"),
                                                    "Can you avoid the asteroids\nand be the last survivor?\nLast player standing wins!");
            GameTypeDescription Math = new GameTypeDescription(Content.Load<Texture2D>("Textures/GameTypes/GT6"),
                                                    "Think you're a master of\narithmetic? Find out in this\nfast paced math game! First\nplayer to EXACTLY 100 wins!");
            GameTypeDescription King = new GameTypeDescription(Content.Load<Texture2D>("Textures/GameTypes/GT7"),
                                                    "Rule over your opponents.\nCollect points from being\nthe king and killing others!");
            GameTypeDescription Battle = new GameTypeDescription(Content.Load<Texture2D>("Textures/GameTypes/GT8"),
                                                    "Protect your base!\nBe the defender and\nAssaulter! Last player\nwith a surviving base wins!");
            // The order fixes the indices: 0 star collector, 1 drop death, 2 diseased, 3 frenzy, 4
            // debris, 5 math, 6 king and 7 battle.
            GameTypes.Add(StarCollector);
            GameTypes.Add(DropDeath);
            GameTypes.Add(Diseased);
            GameTypes.Add(Frenzy);
            GameTypes.Add(Debris);
            GameTypes.Add(Math);
            GameTypes.Add(King);
            GameTypes.Add(Battle);
            Background = Content.Load<Texture2D>("Textures/Menu/MenuEntryBox");
            Font = Content.Load<SpriteFont>("Fonts/GameFont");
            Bounds = new Rectangle(700, 244, 300, 330);
        }
        /// <summary>
        /// The backing box fades with Alpha. Only Number 0 to 7 draws a picture and text, and any
        /// other value draws just the box because the switch has no default. The description text
        /// is drawn in plain white, so it does not fade with Alpha.
        /// </summary>
        public void Draw(SpriteBatch spriteBatch, int Number, float Alpha)
        {
            spriteBatch.Draw(Background, Bounds, Color.White * Alpha);
            switch (Number)
            {
                case 0:
                    // Entry 0 stretches its picture to the box width, 300, while keeping the
                    // picture's own height. The other entries draw their pictures at native size
                    // from the box's left edge, 10 pixels below its top.
                    spriteBatch.Draw(GameTypes[Number].Picture, new Rectangle(Bounds.X, Bounds.Y + 10, Bounds.Width, GameTypes[Number].Picture.Height), Color.White * Alpha);
                    // The text starts at x = 700 + 10 = 710 and y = 244 + 330 / 2 + 45 = 454,
                    // which is the lower part of the box.
                    spriteBatch.DrawString(Font, GameTypes[Number].Description, new Vector2(Bounds.X + 10, Bounds.Y + Bounds.Height / 2 + 45), Color.White);
                    break;
                case 1:
                    spriteBatch.Draw(GameTypes[Number].Picture, new Vector2(Bounds.X, Bounds.Y + 10), Color.White * Alpha);
                    spriteBatch.DrawString(Font, GameTypes[Number].Description, new Vector2(Bounds.X + 10, Bounds.Y + Bounds.Height / 2 + 45), Color.White);
                    break;
                case 2:
                    spriteBatch.Draw(GameTypes[Number].Picture, new Vector2(Bounds.X, Bounds.Y + 10), Color.White * Alpha);
                    spriteBatch.DrawString(Font, GameTypes[Number].Description, new Vector2(Bounds.X + 10, Bounds.Y + Bounds.Height / 2 + 45), Color.White);
                    break;
                case 3:
                    spriteBatch.Draw(GameTypes[Number].Picture, new Vector2(Bounds.X, Bounds.Y + 10), Color.White * Alpha);
                    spriteBatch.DrawString(Font, GameTypes[Number].Description, new Vector2(Bounds.X + 10, Bounds.Y + Bounds.Height / 2 + 45), Color.White);
                    break;
                case 4:
                    spriteBatch.Draw(GameTypes[Number].Picture, new Vector2(Bounds.X, Bounds.Y + 10), Color.White * Alpha);
                    spriteBatch.DrawString(Font, GameTypes[Number].Description, new Vector2(Bounds.X + 10, Bounds.Y + Bounds.Height / 2 + 45), Color.White);
                    break;
                case 5:
                    spriteBatch.Draw(GameTypes[Number].Picture, new Vector2(Bounds.X, Bounds.Y + 10), Color.White * Alpha);
                    spriteBatch.DrawString(Font, GameTypes[Number].Description, new Vector2(Bounds.X + 10, Bounds.Y + Bounds.Height / 2 + 45), Color.White);
                    break;
                case 6:
                    spriteBatch.Draw(GameTypes[Number].Picture, new Vector2(Bounds.X, Bounds.Y + 10), Color.White * Alpha);
                    spriteBatch.DrawString(Font, GameTypes[Number].Description, new Vector2(Bounds.X + 10, Bounds.Y + Bounds.Height / 2 + 45), Color.White);
                    break;
                case 7:
                    spriteBatch.Draw(GameTypes[Number].Picture, new Vector2(Bounds.X, Bounds.Y + 10), Color.White * Alpha);
                    spriteBatch.DrawString(Font, GameTypes[Number].Description, new Vector2(Bounds.X + 10, Bounds.Y + Bounds.Height / 2 + 45), Color.White);
                    break;
            }
        }
    }
    public class Game : Microsoft.Xna.Framework.Game
    {
        GraphicsDeviceManager graphics;

        /// <summary>
        /// Both stay empty until LoadContent fills them from the viewport.
        /// </summary>
        public static Rectangle ScreenBounds, SafeBounds;
        /// <summary>
        /// Written by the start screen when a pad presses A, and passed to the menus opened
        /// afterwards.
        /// </summary>
        public static PlayerIndex ControllingPlayer;
        /// <summary>
        /// The constructor sets SoundEffects and Powerups to true. RetroMode and Hearts keep the
        /// default of false.
        /// </summary>
        public static bool SoundEffects;
        public static bool RetroMode;
        public static bool Powerups;
        public static bool Hearts;
        /// <summary>
        /// Loaded once in LoadContent so the first real use finds them already in the content
        /// cache.
        /// </summary>
        static readonly string[] preloadAssets =
        {
            "Textures/Menu/Gradient",
        };
        ScreenManager screenManager;

        public Game()
        {
            // Must be set before any Content.Load call so that asset names resolve under the
            // Content folder.
            Content.RootDirectory = "Content";
            graphics = new GraphicsDeviceManager(this);
            // These preferred sizes are applied when the graphics device is created, so setting
            // them here in the constructor takes effect at startup.
            graphics.PreferredBackBufferWidth = 1280;
            graphics.PreferredBackBufferHeight = 720;
            screenManager = new ScreenManager(this);
            Components.Add(screenManager);
            // The background screen is added before the start screen, so a screen exists behind
            // the start prompt.
            screenManager.AddScreen(new BackgroundScreen(), null);
            screenManager.AddScreen(new StartScreen(), null);
            SoundEffects = true;
            Powerups = true;
            // Subscribes to the static sign-out event for the life of the process.
            SignedInGamer.SignedOut += new EventHandler<SignedOutEventArgs>(SignOut);
        }
        public void SignOut(object obj, SignedOutEventArgs arg)
        {
            if (arg.Gamer != null)
            {
                // Sign-outs are ignored while any of these four menu screens reports itself
                // active, so a return to the menu happens only outside them.
                if (!(PlayerSortingScreen.Active || MainMenuScreen.Active || StartScreen.Active || OptionsMenuScreen.Active))
                {
                    // Compares the signed-out gamer with the one recorded in the player slot for
                    // that gamer's pad. For example, if pad Two signs out in a match, slot 1 is
                    // checked, and a match sends all players back to the main menu.
                    if (PlayerSortingScreen.Players[(int)arg.Gamer.PlayerIndex].Gamer == arg.Gamer)
                    {
                        LoadingScreen.Load(screenManager, true, ControllingPlayer, new BackgroundScreen(),
                                                                                       new MainMenuScreen());
                    }
                }
            }
        }
        protected override void LoadContent()
        {
            // Uses the full viewport size with its origin at 0,0. At the preferred 1280x720 size
            // this gives 1280 by 720.
            ScreenBounds = new Rectangle(0, 0, graphics.GraphicsDevice.Viewport.Width, graphics.GraphicsDevice.Viewport.Height);
            SafeBounds = GraphicsDevice.Viewport.TitleSafeArea;
            //Preload Assets to Remove Framerate Stutter on GameLaunch
            foreach (string asset in preloadAssets)
            {
                // The loaded object is discarded, but ContentManager caches it, so later loads of
                // the same name return the cached asset.
                Content.Load<object>(asset);
            }
        }  
        protected override void Draw(GameTime gameTime)
        {
            // Clears before base.Draw so the screen manager component draws its screens over a
            // black frame.
            graphics.GraphicsDevice.Clear(Color.Black);
            base.Draw(gameTime);
        }
    }
    public class Globals
    {
        /// <summary>
        /// A static reference to the running game, assigned in Main.
        /// </summary>
        public static Game Game;
        static void Main()
        {
            // The using block disposes the game after Run returns, when the game loop ends.
            using (Game = new Game())
            {
                Game.Run();
            }
        }
    }
}
