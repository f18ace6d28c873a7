using Microsoft.Xna.Framework;

namespace Orbital_Arena
{
    /// <summary>
    /// One floating text of the TextGenerator; starts fully opaque.
    /// </summary>
    class Text
    {
        public string text;
        public Vector2 Position;
        public float Rotation;
        public float Fade;
        // Seconds left before the TextGenerator removes it.
        public float Timer;

        public Text(string text, Vector2 position, float rotation)
        {
            this.text = text;
            Position = position;
            Rotation = rotation;
            Fade = 1f;
            Timer = 3f;
        }
    }
}
