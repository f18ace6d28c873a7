/*
 * Holds the state of one bomb: its texture, placement, motion, collision bounds, and whether it is
 * alive or captured. The constructor sets only starting values, and other code drives the fields.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace Orbital_Arena
{
    class Bomb
    {
        public Texture2D Texture;
        public float Rotation;
        public Vector2 Position;
        public Vector2 Center;
        public Vector2 Velocity;
        public Rectangle Bounds;
        public bool Alive;
        public bool Captured;


        public Bomb(Texture2D LoadedTexture)
        {
            Rotation = 0.0f;

            Position = Vector2.Zero;
            Texture = LoadedTexture;

            // The rotation origin is half the texture size, rounded down for odd sizes.
            Center = new Vector2(Texture.Width / 2, Texture.Height / 2);
            Velocity = Vector2.Zero;

            Bounds = Rectangle.Empty;

            Alive = false;

            // A new bomb starts neither alive nor captured.
            Captured = false;
        }
    }
}
