#region Using Statements
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
#endregion

namespace Orbital_Arena
{
    /// <summary>
    /// A popup message box screen, used to display "are you sure?"
    /// confirmation messages.
    /// </summary>
    internal class MessageBoxScreen : GameScreen
    {
        #region Fields

        string message;
        Texture2D Gradient;
        Texture2D Usage;
        Rectangle backgroundRectangle;
        bool IncludeUsageText;

        #endregion

        #region Events
        /// <summary>
        /// Event raised when the user selects ok.
        /// </summary>
        public event EventHandler<PlayerIndexEventArgs> Accepted;

        /// <summary>
        /// Event raised when the user cancels the message box.
        /// </summary>
        public event EventHandler<PlayerIndexEventArgs> Cancelled;

        #endregion Events

        #region Initialization

        /// <summary>
        /// Constructor automatically includes the standard "A=ok, B=cancel"
        /// usage text prompt.
        /// </summary>
        public MessageBoxScreen(string message) : this(message, true)
        {
        }

        /// <summary>
        /// Constructor lets the caller specify whether to include the standard
        /// "A=ok, B=cancel" usage text prompt.
        /// </summary>
        public MessageBoxScreen(string message, bool includeUsageText)
        {
            IncludeUsageText = includeUsageText;
            this.message = message;

            // As a popup, the screen beneath it stays drawn. Both fades take 0.2 seconds.
            IsPopup = true;

            TransitionOnTime = TimeSpan.FromSeconds(0.2);
            TransitionOffTime = TimeSpan.FromSeconds(0.2);
        }

        #endregion Initialization

        #region Handle Input
        /// <summary>
        /// Loads the game content needed for this screen.
        /// </summary>
        public override void LoadContent()
        {
            Microsoft.Xna.Framework.Content.ContentManager content = ScreenManager.Game.Content;

            Gradient = content.Load<Texture2D>("Textures/Menu/Gradient");
            Usage = content.Load<Texture2D>("Textures/Menu/Usage");
        }

        /// <summary>
        /// Responds to user input, accepting or cancelling the message box.
        /// </summary>
        public override void HandleInput(InputState input)
        {    
            PlayerIndex playerIndex;

            // A null ControllingPlayer accepts any player, and playerIndex reports who pressed.
            // Accepted is raised before the fade-out starts, so handlers run while the box is
            // still showing.
            if (input.IsMenuSelect(ControllingPlayer, out playerIndex))
            {
                if (Accepted != null)
                    Accepted(this, new PlayerIndexEventArgs(playerIndex));

                // Exit the message box.
                ExitScreen();
            }
            else if (input.IsMenuCancel(ControllingPlayer, out playerIndex))
            {
                if (Cancelled != null)
                    Cancelled(this, new PlayerIndexEventArgs(playerIndex));

                ExitScreen();
            }
        }
        #endregion

        #region Draw

        /// <summary>
        /// Draws the message box.
        /// </summary>
        public override void Draw(GameTime gameTime)
        {
            // Darken down any other screens that were drawn beneath the popup.
            SpriteBatch spriteBatch = ScreenManager.SpriteBatch;
            SpriteFont font = ScreenManager.Font;

            // Darkens the screens beneath by at most three quarters, scaled by the fade so the
            // dimming grows and shrinks with the box.
            ScreenManager.FadeBackBufferToBlack(TransitionAlpha * 3 / 4);

            // Center the message text in the viewport.
            Viewport viewport = ScreenManager.GraphicsDevice.Viewport;
            Vector2 viewportSize = new Vector2(viewport.Width, viewport.Height);
            Vector2 textSize = font.MeasureString(message);
            // Example: 400x30 text in a 1280x720 viewport is placed at (440, 345).
            Vector2 textPosition = (viewportSize - textSize) / 2;

            // The box pads the text by 32 pixels left and right, 16 above and 32 below. With the
            // usage image, that image's height is added below. For the example above, the box
            // without usage text is (408, 329, 464, 78).
            if (IncludeUsageText)
                backgroundRectangle = new Rectangle((int)textPosition.X - 32,
                                                    (int)textPosition.Y - 16,
                                                    (int)textSize.X + 64,
                                                    (int)textSize.Y + 48 + Usage.Height);
            else
                backgroundRectangle = new Rectangle((int)textPosition.X - 32,
                                                    (int)textPosition.Y - 16,
                                                    (int)textSize.X + 64,
                                                    (int)textSize.Y + 48);

            // Scaling by TransitionAlpha fades the box, usage image and text together with the
            // screen transition.
            Color color = Color.White * TransitionAlpha;

            // Draw the background rectangle.
            spriteBatch.Begin();

            spriteBatch.Draw(Gradient, backgroundRectangle, color);

            // Centered horizontally on the box, 16 pixels below the text, inside the extra height
            // reserved for it.
            if (IncludeUsageText)
                spriteBatch.Draw(Usage, new Vector2(textPosition.X - 32 + ((int)textSize.X + 64) / 2 - Usage.Width / 2, 
                                                    textPosition.Y + (textSize.Y + 16)), color);

            spriteBatch.DrawString(font, message, textPosition, color);

            spriteBatch.End();
        }
        #endregion Draw
    }
}
