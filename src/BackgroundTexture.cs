/*
 * Pairs one loaded texture with a movable top-left Position and a Size rectangle, so a caller can
 * load it once, shift Position each frame and draw it.
 */
#region Using Statements
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework;
#endregion

namespace Orbital_Arena
{
    /* This class holds a specific game background information. */
    internal class BackgroundTexture
    {
        public Vector2 Position = new Vector2(0, 0);
        public Rectangle Size;
        Texture2D Texture;

        public void LoadContent(ContentManager Content, string AssetName)
        {
            Texture = Content.Load<Texture2D>(AssetName);
            // Size covers the whole texture at origin zero, and stays an empty rectangle until
            // this runs.
            Size = new Rectangle(0, 0, Texture.Width, Texture.Height);
        }

        public void Draw(SpriteBatch spriteBatch)
        {
            spriteBatch.Draw(Texture, Position, new Rectangle(0, 0, Texture.Width, Texture.Height), Color.White);
        }
    }
}
