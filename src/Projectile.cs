/*
 * Holds the state of one projectile: its texture, placement, motion, collision bounds, id,
 * liveness, a timer and two flags (SelfDestruct and BreakApart). The constructor sets only
 * starting values, and other code moves the projectile and decides when its flags matter.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace Orbital_Arena
{
    class Projectile
    {
        public Texture2D Texture;
        public float Rotation;
        public Vector2 Position;
        public Vector2 Center;
        public Vector2 Velocity;
        public Rectangle Bounds;
        public int ProjectileID;
        public bool Alive;
        public float Timer;
        public bool SelfDestruct;
        public bool BreakApart;

        public Projectile(Texture2D LoadedTexture)
        {
            Rotation = 0.0f;

            Position = Vector2.Zero;
            Texture = LoadedTexture;

            // The rotation origin is half the texture size, rounded down by integer division, so a
            // 9x9 texture gives (4,4).
            Center = new Vector2(Texture.Width / 2, Texture.Height / 2);
            Velocity = Vector2.Zero;

            Bounds = Rectangle.Empty;

            Alive = false;
            ProjectileID = 0;

            // A new projectile starts with a zero timer and both flags false, leaving other code
            // to set them when it fires the projectile.
            Timer = 0.0f;

            SelfDestruct = false;
            BreakApart = false;
        }
    }
}
