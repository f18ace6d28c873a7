/*
 * Holds one power-up as public fields: its kind, a foreground and background texture, motion,
 * bounds, fade values and a name. The constructor sets defaults that callers overwrite directly.
 */
#region Using Statements
using System;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework;
#endregion

namespace Orbital_Arena
{
    internal class PowerUp
    {
        #region Fields
        /// <summary>
        /// None is the first member, with value 0, so a PowerUp whose type is never assigned reads
        /// as None.
        /// </summary>
        public enum Type
        {
            None,
            SpeedUp,
            Invincibility,
            ExtraLife,
            Destroyer,
        }

        public Type type;
        public Texture2D Texture;
        public Texture2D Background;
        public Vector2 Position;
        public Vector2 Center;
        public Vector2 Velocity;
        public Rectangle Bounds;
        public float Alpha;
        public float FadeIncrement;
        public bool Alive;
        public string Name;
        #endregion

        #region Initialization
        /// <summary>
        /// Constructs a new PowerUp.
        /// </summary>
        public PowerUp(Texture2D LoadedTexture, Texture2D LoadedBackground)
        {
            Position = Vector2.Zero;
            Texture = LoadedTexture;
            Background = LoadedBackground;
            // Reads the texture size, so LoadedTexture must not be null. Integer division rounds
            // Center down for odd sizes.
            Center = new Vector2(Texture.Width / 2, Texture.Height / 2);
            Velocity = Vector2.Zero;
            Bounds = Rectangle.Empty;
            Alive = false;
            FadeIncrement = 0.04f;
            Name = string.Empty;
            Alpha = 0.5f;
        }
        #endregion
    }
}
