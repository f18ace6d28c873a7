using System;
using Microsoft.Xna.Framework;
using ParticleSettings;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;

namespace Orbital_Arena
{
    public static class ParticleHelpers
    {
        // Shared random number generator.
        public static readonly Random Random = new Random();

        /// <summary>
        /// Returns a random number between the two specified values.
        /// </summary>
        public static float RandomBetween(float min, float max)
        {
            // NextDouble lies in [0, 1), so the result lies in [min, max). For example,
            // RandomBetween(2, 6) with a draw of 0.25 gives 3.
            return min + (float)Random.NextDouble() * (max - min);
        }
    }
}
