/*
 * Holds one number item as public fields: a foreground and background texture, motion, bounds,
 * fade values, a value and an operator string. The constructor only sets defaults, and callers
 * read and write the fields directly.
 */
#region Using Statements
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework;
#endregion

namespace Orbital_Arena
{
    internal class Number
    {
        #region Fields
        public Texture2D Texture;
        public Texture2D Background;
        public Vector2 Position;
        public Vector2 Center;
        public Vector2 Velocity;
        public Rectangle Bounds;
        public bool Alive;
        public float FadeIncrement;
        public float Value;
        public float Alpha;
        public string Operator;
        #endregion

        #region Initialization
        /// <summary>
        /// Constructs a new Number.
        /// </summary>
        public Number(Texture2D LoadedTexture, Texture2D LoadedBackground)
        {
            Position = Vector2.Zero;
            Texture = LoadedTexture;
            Background = LoadedBackground;
            // Reads the texture size, so LoadedTexture must not be null. Integer division rounds
            // down, so a 33 by 21 texture gives Center (16, 10).
            Center = new Vector2(Texture.Width / 2, Texture.Height / 2);
            Velocity = Vector2.Zero;
            Bounds = Rectangle.Empty;
            FadeIncrement = 0.04f;
            Value = 0f;
            Operator = string.Empty;
            Alive = false;
            Alpha = 0.5f;
        }
        #endregion
    }
}
