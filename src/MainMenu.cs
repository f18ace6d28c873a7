/*
 * Defines the pause menu and the main menu, which are built from MenuEntry lists whose Selected
 * events lead to other screens. PauseMenuScreen resumes or, after a confirmation box, reloads the
 * background and main menu through LoadingScreen. MainMenuScreen adds a purchase entry only in
 * trial mode and opens player sorting or the options. Exit asks for confirmation before ending the
 * game. Its Draw removes the purchase entry once the trial ends and shows a description box for
 * the highlighted entry. It also draws a version line and a welcome banner.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
namespace Orbital_Arena
{
    class PauseMenuScreen : MenuScreen
    {
        public PauseMenuScreen()
        {
            MenuEntry ResumeGameMenuEntry = new MenuEntry("Resume Game");
            MenuEntry QuitGameMenuEntry = new MenuEntry("Quit Game");
            // Resume is wired to the same handler as pressing cancel, so both close the pause menu
            // in the same way.
            ResumeGameMenuEntry.Selected += OnCancel;
            QuitGameMenuEntry.Selected += QuitGameMenuEntrySelected;
            MenuEntries.Add(ResumeGameMenuEntry);
            MenuEntries.Add(QuitGameMenuEntry);
        }
        void QuitGameMenuEntrySelected(object sender, PlayerIndexEventArgs e)
        {
            MessageBoxScreen confirmQuitMessageBox = new MessageBoxScreen("Are you sure you want to quit?");
            confirmQuitMessageBox.Accepted += ConfirmQuitMessageBoxAccepted;
            // The confirmation box is owned by this screen's controlling player, while the reload
            // below passes Game.ControllingPlayer.
            ScreenManager.AddScreen(confirmQuitMessageBox, ControllingPlayer);
        }
        void ConfirmQuitMessageBoxAccepted(object sender, PlayerIndexEventArgs e)
        {
            LoadingScreen.Load(ScreenManager, true, Game.ControllingPlayer, new BackgroundScreen(), new MainMenuScreen());
        }
    }
    class MainMenuScreen : MenuScreen
    {
        #region Fields
        ContentManager Content;
        SpriteBatch spriteBatch;
        /// <summary>
        /// Kept as a field so Draw can remove this entry from MenuEntries after a purchase.
        /// </summary>
        MenuEntry PurchaseMenuEntry;
        /// <summary>
        /// The trial state seen on the last Draw, used to detect the change from trial to full.
        /// </summary>
        bool WasTrial;
        public static bool Active;
        #endregion
        public MainMenuScreen()
        {
            MenuEntry MultiplayerMenuEntry = new MenuEntry("Multiplayer");
            MenuEntry OptionsMenuEntry = new MenuEntry("Options");
            PurchaseMenuEntry = new MenuEntry("Unlock Full Game");
            MenuEntry ExitMenuEntry = new MenuEntry("Exit");
            MultiplayerMenuEntry.Selected += MultiplayerMenuEntrySelected;
            OptionsMenuEntry.Selected += OptionsMenuEntrySelected;
            PurchaseMenuEntry.Selected += PurchaseMenuEntrySelected;
            ExitMenuEntry.Selected += ExitMenuEntrySelected;
            MenuEntries.Add(MultiplayerMenuEntry);
            MenuEntries.Add(OptionsMenuEntry);
            // Entry indices are Multiplayer 0 and Options 1, then Purchase 2 and Exit 3 in trial
            // mode, or Exit 2 otherwise. The description switch in Draw depends on this order.
            if (Guide.IsTrialMode)
            {
                MenuEntries.Add(PurchaseMenuEntry);
            }
            WasTrial = Guide.IsTrialMode;
            MenuEntries.Add(ExitMenuEntry);
        }
        public override void LoadContent()
        {
            if (Content == null)
                Content = new ContentManager(ScreenManager.Game.Services, "Content");
            spriteBatch = ScreenManager.SpriteBatch;
        }
        void MultiplayerMenuEntrySelected(object sender, PlayerIndexEventArgs e)
        {
            ScreenManager.AddScreen(new PlayerSortingScreen(), Game.ControllingPlayer);
        }
        void OptionsMenuEntrySelected(object sender, PlayerIndexEventArgs e)
        {
            ScreenManager.AddScreen(new OptionsMenuScreen(), Game.ControllingPlayer);
        }
        void PurchaseMenuEntrySelected(object sender, PlayerIndexEventArgs e)
        {
            // If no one is signed in on the controlling pad, a one-pane sign-in prompt limited to
            // online profiles is shown. A guest, an offline profile or one without purchase
            // privileges gets no response.
            SignedInGamer SignedIn = Gamer.SignedInGamers[Game.ControllingPlayer];
            if (SignedIn != null)
            {
                if (SignedIn.IsSignedInToLive && !SignedIn.IsGuest)
                {

                    if (SignedIn.Privileges.AllowPurchaseContent)
                        Guide.ShowMarketplace(Game.ControllingPlayer);
                }
            }
            else
            {
                Guide.ShowSignIn(1, true);
            }
        }
        /// <summary>
        /// Cancel returns to a fresh start screen with no controlling player, so any pad can claim
        /// control again.
        /// </summary>
        protected override void OnCancel(PlayerIndex playerIndex)
        {
            ExitScreen();
            ScreenManager.AddScreen(new StartScreen(), null);
        }
        void ExitMenuEntrySelected(object sender, PlayerIndexEventArgs e)
        {
            MessageBoxScreen confirmExitMessageBox = new MessageBoxScreen("Return to Dashboard?");
            confirmExitMessageBox.Accepted += ConfirmExitMessageBoxAccepted;
            ScreenManager.AddScreen(confirmExitMessageBox, Game.ControllingPlayer);
        }
        void ConfirmExitMessageBoxAccepted(object sender, PlayerIndexEventArgs e)
        {
            // Ends the game loop, so Run in Main returns and the game is disposed.
            ScreenManager.Game.Exit();
        }

        #region Draw
        public override void Draw(GameTime gameTime)
        {
            // When a purchase ends trial mode while this menu is open, the purchase entry is
            // removed and Exit moves from index 3 to 2.
            if (WasTrial && !Guide.IsTrialMode)
            {
                MenuEntries.Remove(PurchaseMenuEntry);
            }
            WasTrial = Guide.IsTrialMode;
            // While the Guide is open the static flag is inverted, and Game.SignOut reads it.
            if (Guide.IsVisible)
            {
                Active = !IsActive;
            }
            else
                Active = IsActive;
            SpriteFont SmallFont = ScreenManager.SmallFont;
            SpriteFont Font = ScreenManager.Font;
            Texture2D Box = ScreenManager.Box;
            spriteBatch.Begin();
            // Centred horizontally with x = width / 2 - text width / 2. At a height of 720, the
            // integer quarter 180 is scaled by 1.08, giving y = 194.4.
            spriteBatch.DrawString(SmallFont, "v1.12", new Vector2(ScreenManager.GraphicsDevice.Viewport.Width / 2 -
                                                                                SmallFont.MeasureString("v1.12").X / 2,
                                                                                (ScreenManager.GraphicsDevice.Viewport.Height / 4) * 1.08f), Color.White * TransitionAlpha);
            // The description box has the same origin as the game-type box, 700,244, but is 336
            // wide and 100 tall. Text is inset by 38 and 20.
            spriteBatch.Draw(Box, new Rectangle(700, 244, 336, 100), Color.White * TransitionAlpha);
            switch (selectedEntry)
            {
                case 0:
                    spriteBatch.DrawString(SmallFont, "Start the\nmultiplayer action!", new Vector2(700 + 38, 244 + 20), Color.White * TransitionAlpha);
                    break;
                case 1:
                    spriteBatch.DrawString(SmallFont, "Fine tune your\nOrbital Arena experience!", new Vector2(700 + 38, 244 + 20), Color.White * TransitionAlpha);
                    break;
                case 2:
                    // Index 2 is Purchase only in trial mode. Otherwise it is Exit, because the
                    // purchase entry was removed or never added.
                    if (Guide.IsTrialMode)
                        spriteBatch.DrawString(SmallFont, "Unlock full game for only\n80 MS! ($1) and take your\nfun to the next level!", new Vector2(700 + 38, 244 + 20), Color.White * TransitionAlpha);
                    else
                        spriteBatch.DrawString(SmallFont, "Exit to Xbox 360\nDashboard", new Vector2(700 + 38, 244 + 20), Color.White * TransitionAlpha);
                    break;
                case 3:
                    spriteBatch.DrawString(SmallFont, "Exit to Xbox 360\nDashboard", new Vector2(700 + 38, 244 + 20), Color.White * TransitionAlpha);
                    break;
            }
            // The banner sits three quarters of the way down, at y = 720 - 180 = 540 on a 720-high
            // screen, and its text is centred horizontally.
            Vector2 BoxPosition = new Vector2(ScreenManager.GraphicsDevice.Viewport.Width / 2 - Font.MeasureString("Welcome to Orbital Arena").X / 2, ScreenManager.GraphicsDevice.Viewport.Height -
                                                                                                                                ScreenManager.GraphicsDevice.Viewport.Height / 4);
            // The box extends the measured text by 38 on each side and 20 above and below, which
            // is 76 and 40 in total.
            spriteBatch.Draw(Box, new Rectangle((int)BoxPosition.X - 38, (int)BoxPosition.Y - 20, (int)(Font.MeasureString("Welcome to Orbital Arena").X + 76), (int)(Font.MeasureString("Welcome to Orbital Arena").Y + 40)),
                                 Color.White * TransitionAlpha);
            spriteBatch.DrawString(Font, "Welcome to Orbital Arena", BoxPosition, Color.White * TransitionAlpha);
            spriteBatch.End();
            base.Draw(gameTime);
        }
        #endregion
    }
}
