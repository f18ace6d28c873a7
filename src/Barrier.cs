using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace Orbital_Arena
{
    class Barrier
    {
        public Texture2D Texture;
        public Vector2 Position;
        public Vector2 Center;
        public Vector2 Velocity;
        public Rectangle Bounds;
        public Barrier(Texture2D LoadedTexture)
        {
            Position = Vector2.Zero;
            Texture = LoadedTexture;
            // Integer division, so odd sizes round down: a 33x17 texture gives center (16, 8).
            // Throws if LoadedTexture is null.
            Center = new Vector2(Texture.Width / 2,
                Texture.Height / 2);
            Velocity = Vector2.Zero;
            // Empty until a caller sets it.
            Bounds = Rectangle.Empty;
        }
    }
}
