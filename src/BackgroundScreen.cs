/*
 * Draws a menu backdrop that other screens sit on top of. LoadContent creates this screen's own
 * content manager, a GameBackground and a backdrop texture. Update advances the GameBackground
 * every frame, and Draw paints it first and then stretches the texture over Game.ScreenBounds.
 * LoadContent has to run before Update or Draw, because both use the objects it creates.
 */
#region Using Statements
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
#endregion

namespace Orbital_Arena
{
    class BackgroundScreen : GameScreen
    {
        GameBackground Background;
        ContentManager Content;
        Texture2D backgroundTexture;

        public BackgroundScreen()
        {
            // Fading on and off each take half a second.
            TransitionOnTime = TimeSpan.FromSeconds(.5);
            TransitionOffTime = TimeSpan.FromSeconds(.5);
        }

        public override void LoadContent()
        {
            if (Content == null)
            {
                Content = new ContentManager(ScreenManager.Game.Services, "Content");
            }

            Background = new GameBackground(false);
            Background.LoadContent(Content);

            backgroundTexture = Content.Load<Texture2D>("Textures/Menu/Background");
        }

        public override void UnloadContent()
        {
            // Unloads everything loaded through this screen's content manager: the backdrop
            // texture and whatever GameBackground loaded with it.
            Content.Unload();
        }

        public override void Update(GameTime gameTime, bool otherScreenHasFocus, bool coveredByOtherScreen)
        {
            Background.Update(gameTime);
            // Passing false instead of coveredByOtherScreen means the base transition logic never
            // sees this screen as covered, even when menus are stacked over it.
            base.Update(gameTime, otherScreenHasFocus, false);
        }

        public override void Draw(GameTime gameTime)
        {
            SpriteBatch spriteBatch = ScreenManager.SpriteBatch;
            Viewport viewport = ScreenManager.GraphicsDevice.Viewport;
            
            spriteBatch.Begin();

            Background.Draw(spriteBatch);

            // Equal red, green and blue set to TransitionAlpha dim the texture toward black while
            // alpha stays opaque. Begin() uses its default sort mode, so the layer depth of 1 has
            // no effect and the texture covers the background simply because it is drawn later.
            spriteBatch.Draw(backgroundTexture, Game.ScreenBounds, null, 
                new Color(TransitionAlpha, TransitionAlpha, TransitionAlpha), 
                0, Vector2.Zero, SpriteEffects.None, 1);
            
            spriteBatch.End();
        }
    }
}
