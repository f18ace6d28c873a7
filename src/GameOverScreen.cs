/*
 * Shows the result of the last match above a per-player statistics table and offers Play Again or
 * Main Menu. Every value it draws is read each frame from static GameplayScreen members: gameType,
 * WinningPlayer, PlayerList and InfinteLives. Back is ignored, so the only way out is one of the
 * two entries, each handing control to LoadingScreen.
 */
#region Using Statements
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
#endregion

namespace Orbital_Arena
{
    class GameOverScreen : MenuScreen
    {
        ContentManager Content;
        SpriteBatch spriteBatch;
        Texture2D Stats;
        SpriteFont Font;

        public GameOverScreen()
            : base(new Vector2(0, -100))
        {
            MenuEntry playAgainMenuEntry = new MenuEntry("Play Again");
            MenuEntry titleMenuEntry = new MenuEntry("Main Menu");

            playAgainMenuEntry.Selected += PlayAgainMenuEntrySelected;
            titleMenuEntry.Selected += MainMenuEntrySelected;

            MenuEntries.Add(playAgainMenuEntry);
            MenuEntries.Add(titleMenuEntry);
        }

        /// <summary>
        /// Left empty so that cancel input does nothing and the player must pick an entry.
        /// </summary>
        protected override void OnCancel(PlayerIndex playerIndex)
        {
            //I have no cancel here
        }

        public override void LoadContent()
        {
            if (Content == null)
            {
                Content = new ContentManager(ScreenManager.Game.Services, "Content");
            }

            spriteBatch = ScreenManager.SpriteBatch;
            // Stats is the backing strip drawn once behind each player's row.
            Stats = Content.Load<Texture2D>("Textures/Menu/Stats");
            Font = ScreenManager.SmallFont;
        }

        void MainMenuEntrySelected(object sender, PlayerIndexEventArgs e)
        {
            // Uses Game.ControllingPlayer rather than the index of the pad that selected the
            // entry, and puts the backdrop back under the main menu.
            LoadingScreen.Load(ScreenManager, true, Game.ControllingPlayer,
                new BackgroundScreen(),
                new MainMenuScreen());
        }

        void PlayAgainMenuEntrySelected(object sender, PlayerIndexEventArgs e)
        {
            // This assignment does not touch GameplayScreen.gameType, so the new match uses
            // whatever type that static field already holds.
            LoadingScreen.Load(ScreenManager, true, e.PlayerIndex, new GameplayScreen());
        }

        public override void Draw(GameTime gameTime)
        {
            string WinnerText = string.Empty;

            // The Diseased phrases the result as "Winners: …" and every other type as "… Wins!".
            if (GameplayScreen.gameType == GameplayScreen.GameType.TheDiseased)
            {
                WinnerText = ("Winners: " + GameplayScreen.WinningPlayer);
            }
            else
            {
                WinnerText = (GameplayScreen.WinningPlayer + " Wins!");
            }

            Vector2 pos = Vector2.Zero;
                
            spriteBatch.Begin();
            
            // Centered by taking half the screen width minus half the measured text width: with a
            // 1280-wide screen and 200-pixel text, x = 540, at a fixed y of 370.
            spriteBatch.DrawString(ScreenManager.Font, WinnerText, new Vector2(Game.ScreenBounds.Width / 2 - ScreenManager.Font.MeasureString(WinnerText).X / 2, 370), Color.White);
            spriteBatch.DrawString(Font, "Name               Score              Lives Left               Shots Fired               Accuracy", new Vector2(240,415), Color.White);

            // Row i sits at y = 430 + 35*i and its text 18 pixels lower, in columns at x 220, 410,
            // 580, 790 and 970. For example, i = 2 puts the strip at y 500 and the text at y 518.
            for (int i = 0; i < GameplayScreen.PlayerList.Count; i++)
            {
                pos = new Vector2(0, 430);
                spriteBatch.Draw(Stats, pos + new Vector2(0, i * 35), Color.White);
                spriteBatch.DrawString(Font, GameplayScreen.PlayerList[i].Name, pos + new Vector2(0, 18) + new Vector2(220, i * 35), Color.White);
                // The cast to int drops any fractional part of the score before display.
                spriteBatch.DrawString(Font, ((int)GameplayScreen.PlayerList[i].Score).ToString(), pos + new Vector2(0, 18) + new Vector2(410, i * 35), Color.White);

                if (GameplayScreen.InfinteLives)
                        spriteBatch.DrawString(Font, "N/A", pos + new Vector2(0, 18) + new Vector2(580, i * 35), Color.White);
                    else
                        spriteBatch.DrawString(Font, GameplayScreen.PlayerList[i].Lives.ToString(), pos + new Vector2(0, 18) + new Vector2(580, i * 35), Color.White);

                spriteBatch.DrawString(Font, GameplayScreen.PlayerList[i].ShotsFired.ToString(), pos + new Vector2(0, 18) + new Vector2(790, i * 35), Color.White);

                // Zero accuracy shows N/A, which also covers a player who fired but never hit.
                if (GameplayScreen.PlayerList[i].Accuracy == 0)
                    spriteBatch.DrawString(Font, "N/A", pos + new Vector2(0, 18) + new Vector2(970, i * 35), Color.White);
                else
                    spriteBatch.DrawString(Font, GameplayScreen.PlayerList[i].Accuracy.ToString() + "%", pos + new Vector2(0, 18) + new Vector2(970, i * 35), Color.White);
            }
                
            spriteBatch.End();

            // The menu entries are drawn after the table, so they appear on top of it.
            base.Draw(gameTime);
        }
    }
}
