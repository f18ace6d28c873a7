using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Orbital_Arena
{
    /// <summary>
    /// Plain holder for one Survivor asteroid; starts dead at the origin, at the size of its
    /// texture.
    /// </summary>
    class Asteroid
    {
        public Texture2D Texture;
        public Vector2 Position;
        public Vector2 Center;
        public Vector2 Velocity;
        public float Rotation;
        // Hits shrink these and time grows them, so they part from the texture size.
        public float Width;
        public float Height;
        public Rectangle DrawingBounds;
        public Rectangle CollisionBounds;
        public bool Alive;
        public bool Frozen;
        public float FrozenTimer;

        public Asteroid(Texture2D LoadedTexture)
        {
            Position = Vector2.Zero;
            Texture = LoadedTexture;
            Center = new Vector2(Texture.Width / 2, Texture.Height / 2);
            Velocity = Vector2.Zero;
            Rotation = 0.0f;
            Width = Texture.Width;
            Height = Texture.Height;
            DrawingBounds = Rectangle.Empty;
            CollisionBounds = Rectangle.Empty;
            Alive = false;
            Frozen = false;
            // Seconds a bubble keeps it frozen.
            FrozenTimer = 15;
        }
    }
}
