/*
 * Holds the state of one base: its texture, placement, motion, collision bounds, id, liveness and
 * bomb-arming countdown. The constructor only sets starting values, and all behaviour lives in the
 * code that reads these public fields.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace Orbital_Arena
{
    class Base
    {
        public Texture2D Texture;
        public float Rotation;
        public Vector2 Position;
        public Vector2 Center;
        public Vector2 Velocity;
        public Rectangle Bounds;
        public int BaseID;
        public bool Alive;
        public bool BombArmed;
        public float ArmedCountdown;


        public Base(Texture2D LoadedTexture)
        {
            Rotation = 0.0f;

            Position = Vector2.Zero;
            Texture = LoadedTexture;

            // Integer division rounds odd sizes down, so a 33x33 texture gets a center of (16,16).
            Center = new Vector2(Texture.Width / 2, Texture.Height / 2);
            Velocity = Vector2.Zero;

            Bounds = Rectangle.Empty;

            Alive = false;
            BaseID = 0;

            // The countdown starts at 5, while BombArmed keeps its default of false.
            ArmedCountdown = 5;
        }
    }
}
