using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Orbital_Arena
{
    /// <summary>
    /// One sprite of the trail a speeding ship leaves behind.
    /// </summary>
    class Trail
    {
        public Texture2D sprite;
        public Vector2 center;

        public Trail(Texture2D LoadedTexture)
        {
            sprite = LoadedTexture;
            center = new Vector2(sprite.Width / 2, sprite.Height / 2);
        }
    }
}
