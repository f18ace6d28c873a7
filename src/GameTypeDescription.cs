/*
 * Pairs one picture with its description text, keeping both references exactly as passed in.
 */
using Microsoft.Xna.Framework.Graphics;

namespace Orbital_Arena
{
    public class GameTypeDescription
    {
        public Texture2D Picture;
        public string Description;

        public GameTypeDescription(Texture2D LoadedTexture, string description)
        {
            Picture = LoadedTexture;
            Description = description;
        }
    }
}
