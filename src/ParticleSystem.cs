#region Using Statements
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using ParticleSettings;
#endregion

namespace Orbital_Arena
{
    /// <summary>
    /// A game component that makes bursts of particles where it is told to, moves and ages
    /// them, and draws them fading out until their lifetime is over.
    /// </summary>
    public class ParticleSystem : DrawableGameComponent
    {
        #region Fields

        /// <summary>
        /// One particle: where it is, how it moves and how old it is.
        /// </summary>
        internal class Particle
        {
            public Vector2 Position;
            public Vector2 Velocity;
            public float Rotation;
            public float RotationSpeed;
            public float Scale;
            public float Lifetime;
            public float Age;
        }

        string settingsName;
        ParticleSystemSettings settings;
        Texture2D texture;
        Vector2 origin;
        SpriteBatch spriteBatch;
        BlendState blendState;

        // The live particles, oldest first.
        internal List<Particle> particles = new List<Particle>();

        #endregion

        #region Initialization

        /// <summary>
        /// settingsName names the settings file under Content, without its .xml ending, e.g.
        /// "Particles/ExplosionSettings".
        /// </summary>
        public ParticleSystem(Game game, string settingsName)
            : base(game)
        {
            this.settingsName = settingsName;
        }

        /// <summary>
        /// Reads the settings file and loads the texture it names.
        /// </summary>
        protected override void LoadContent()
        {
            XmlSerializer serializer = new XmlSerializer(typeof(ParticleSystemSettings));
            using (Stream stream = TitleContainer.OpenStream(
                Path.Combine(Game.Content.RootDirectory, settingsName + ".xml")))
            {
                settings = (ParticleSystemSettings)serializer.Deserialize(stream);
            }

            texture = Game.Content.Load<Texture2D>(settings.TextureName);
            origin = new Vector2(texture.Width / 2, texture.Height / 2);
            spriteBatch = new SpriteBatch(GraphicsDevice);
            blendState = settings.AdditiveBlending ? BlendState.Additive : BlendState.AlphaBlend;
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Makes one burst of particles at where. They keep the settings' share of velocity,
        /// the velocity of whatever let them go.
        /// </summary>
        public void AddParticles(Vector2 where, Vector2 velocity)
        {
            int count = (int)ParticleHelpers.RandomBetween(settings.MinNumParticles, settings.MaxNumParticles + 1);

            for (int i = 0; i < count; i++)
            {
                float angle = MathHelper.ToRadians(
                    ParticleHelpers.RandomBetween(settings.MinDirectionAngle, settings.MaxDirectionAngle));
                float speed = ParticleHelpers.RandomBetween(settings.MinInitialSpeed, settings.MaxInitialSpeed);

                Particle particle = new Particle();
                particle.Position = where;
                particle.Velocity = velocity * settings.EmitterVelocitySensitivity
                                    + new Vector2((float)Math.Cos(angle), (float)Math.Sin(angle)) * speed;
                particle.Rotation = ParticleHelpers.RandomBetween(0, MathHelper.TwoPi);
                particle.RotationSpeed = ParticleHelpers.RandomBetween(settings.MinRotationSpeed, settings.MaxRotationSpeed);
                particle.Scale = ParticleHelpers.RandomBetween(settings.MinScale, settings.MaxScale);
                particle.Lifetime = ParticleHelpers.RandomBetween(settings.MinLifetime, settings.MaxLifetime);
                particles.Add(particle);
            }
        }

        #endregion

        #region Update and Draw

        /// <summary>
        /// Moves and ages the particles and retires those whose lifetime is over.
        /// </summary>
        public override void Update(GameTime gameTime)
        {
            float elapsed = (float)gameTime.ElapsedGameTime.TotalSeconds;

            foreach (Particle particle in particles)
            {
                particle.Age += elapsed;
                particle.Velocity -= particle.Velocity * Math.Min(settings.Drag * elapsed, 1);
                particle.Position += particle.Velocity * elapsed;
                particle.Rotation += particle.RotationSpeed * elapsed;
            }

            particles.RemoveAll(particle => particle.Age >= particle.Lifetime);
        }

        /// <summary>
        /// Draws the live particles, each fading from its colour to nothing over its lifetime.
        /// </summary>
        public override void Draw(GameTime gameTime)
        {
            spriteBatch.Begin(SpriteSortMode.Deferred, blendState);

            foreach (Particle particle in particles)
            {
                float alpha = 1 - particle.Age / particle.Lifetime;

                spriteBatch.Draw(texture, particle.Position, null, settings.Color * alpha,
                    particle.Rotation, origin, particle.Scale, SpriteEffects.None, 0);
            }

            spriteBatch.End();
        }

        #endregion
    }
}
