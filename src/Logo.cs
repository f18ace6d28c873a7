/*
 * Shows the opening "press A" prompt and picks the controlling pad. It also defines Artifact, a
 * texture paired with its position, velocity and bounds. StartScreen waits for any pad's A button
 * and records that pad in Game.ControllingPlayer. It then opens the main menu and removes itself.
 * Each Draw call pulses the prompt's opacity up and down.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Input;
namespace Orbital_Arena
{
    class Artifact
    {
        public Texture2D Texture;
        public Vector2 Position;
        public Vector2 Center;
        public Vector2 Velocity;
        public Rectangle Bounds;
        public Artifact(Texture2D LoadedTexture)
        {
            Position = Vector2.Zero;
            Texture = LoadedTexture;
            // Integer division, so a 65x33 texture gets a centre of (32, 16).
            Center = new Vector2((Texture.Width / 2), (Texture.Height / 2));
            Velocity = Vector2.Zero;
            Bounds = Rectangle.Empty;
        }
    }

    class StartScreen : MenuScreen
    {
        #region Fields
        private ContentManager Content;
        private Texture2D AButton;
        private SpriteBatch spriteBatch;
        /// <summary>
        /// Ensures only one pad can claim control, even though the screen stays alive while it
        /// exits.
        /// </summary>
        private bool HasDeterminedPlayer;
        /// <summary>
        /// FadeLevel moves by FadeIncrement on each Draw and reverses direction at 0.7 and 0.125.
        /// </summary>
        private float FadeLevel = 0.5f;
        private float FadeIncrement = 0.005f;
        /// <summary>
        /// A static flag that Game.SignOut reads to ignore sign-outs while this screen is showing.
        /// </summary>
        public static bool Active;
        #endregion
        public override void LoadContent()
        {
            if (Content == null)
                Content = new ContentManager(ScreenManager.Game.Services, "Content");
            AButton = Content.Load<Texture2D>("Textures/Menu/AButton");
            spriteBatch = ScreenManager.SpriteBatch;
            HasDeterminedPlayer = false;
        }
        public override void UnloadContent()
        {
            Content.Unload();
        }
        public override void Update(GameTime gameTime, bool otherScreenHasFocus, bool coveredByOtherScreen)
        {
            for (int i = 0; i < InputState.MaxInputs; i++)
            {
                // Reads the raw pad state rather than InputState, so A already held when the
                // screen appears also counts. The lowest pad index holding A wins.
                if (!HasDeterminedPlayer && GamePad.GetState((PlayerIndex)i).Buttons.A == ButtonState.Pressed)
                {
                    Game.ControllingPlayer = (PlayerIndex)i;
                    HasDeterminedPlayer = true;
                    ScreenManager.AddScreen(new MainMenuScreen(), Game.ControllingPlayer);
                    // The main menu adds a fresh start screen when it is cancelled.
                    ExitScreen();
                    // Returning here skips base.Update for the frame in which control is handed
                    // over.
                    return;
                }
            }
            base.Update(gameTime, otherScreenHasFocus, coveredByOtherScreen);
        }
        public override void Draw(GameTime gameTime)
        {
            if (Guide.IsVisible)
            {
                // While the system Guide is open, the flag is set to the inverse of IsActive.
                Active = !IsActive;
            }
            else
                Active = IsActive;
            // Starting at 0.5, it takes about 40 draws to reach 0.7, where the step turns negative
            // and the prompt starts fading down toward 0.125.
            FadeLevel += FadeIncrement;
            if (FadeLevel >= 0.7f)
                FadeIncrement *= -1f;
            if (FadeLevel <= 0.125f)
                FadeIncrement *= -1f;
            spriteBatch.Begin();
            // The prompt texture is stretched over the whole screen, and its opacity is the pulse
            // value scaled by twice the screen's transition alpha.
            spriteBatch.Draw(AButton, Game.ScreenBounds, Color.White * FadeLevel * (TransitionAlpha * 2));
            spriteBatch.End();
            base.Draw(gameTime);
        }
    }
}
