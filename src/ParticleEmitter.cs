using System;
using Microsoft.Xna.Framework;

namespace Orbital_Arena
{
    /// <summary>
    /// Particle emitter that uses the ParticleSystem class to leave
    /// a trail of particles behind a moving object.
    /// </summary>
    public class ParticleEmitter 
    {
        #region Variables

        // The particle system we are going to add particles to.
        ParticleSystem particleSystem;
        Random Random = new Random();

        // The time to wait between two particles.
        float timeBetweenParticles;

        // The emitter only stores its previous position, because it calculates
        // velocities as it moves. The emiter never stores its absolute position,
        // because this is supplied as a parameter to the Update method.
        Vector2 position;

        /// <summary>
        /// Seconds from previous updates that were too short for another particle. They are carried
        /// into the next update so the emission rate holds across frames.
        /// </summary>
        float timeLeftOver;

        #endregion

        #region Position Property

        /// <summary>
        /// Gets the emitter position.
        /// </summary>
        public Vector2 Position
        {
            get { return position; }
        }

        #endregion

        #region Constructor

        /// <summary>
        /// Constructs a new particle emitter object.
        /// </summary>
        public ParticleEmitter(ParticleSystem particleSystem,
                               float particlesPerSecond,
                               Vector2 initialPosition) 
        {
            this.particleSystem = particleSystem;
            this.position = initialPosition;
            // Example: 10 particles per second gives an interval of 0.1 seconds here.
            this.timeBetweenParticles = 1f / particlesPerSecond;
        }

        #endregion

        #region Update

        /// <summary>
        /// Updates the emitter, creating new particles as necessary.
        /// </summary>
        public void Update(GameTime gameTime, Vector2 newPosition)
        {
            if (gameTime == null)
                throw new ArgumentNullException("gameTime");
            // Work out how much time has passed since the previous update.
            float elapsedTime = (float)gameTime.ElapsedGameTime.TotalSeconds;

            // A zero-length update would divide by zero when computing velocity, so no particles
            // are made then. The stored position is still updated below.
            if (elapsedTime > 0)
            {
                // Work out how fast we are moving.
                Vector2 velocity = (newPosition - position) / elapsedTime;

                // If we had any time left over that we didn't use during the
                // previous update, add that to the current elapsed time.
                float timeToSpend = timeLeftOver + elapsedTime;

                // Counter for looping over the time interval.
                float currentTime = -timeLeftOver;

                // Create particles as long as we have a big enough time interval.
                while (timeToSpend > timeBetweenParticles)
                {
                    // currentTime started at minus the leftover, so particle times are measured
                    // from the previous update and keep even spacing across frames.
                    currentTime += timeBetweenParticles;
                    timeToSpend -= timeBetweenParticles;

                    // Work out the position for this particle, scattered
                    // randomly around the new position.
                    float mu = currentTime / elapsedTime;

                    // Offsets are whole pixels from -15 to 14 on each axis, since Random.Next
                    // excludes its upper bound.
                    position = new Vector2(newPosition.X + Random.Next(-15, 15), newPosition.Y + Random.Next(-15, 15));

                    Vector2 pos = Vector2.Lerp(position, newPosition, mu);

                    // Create the particle.
                    particleSystem.AddParticles(pos, velocity);
                }

                // Store any time we didn't use, so it can be part of the next update.
                timeLeftOver = timeToSpend;
            }

            // Kept for the velocity computation in the next update.
            position = newPosition;
        }

        #endregion
    }
}
