using Microsoft.Xna.Framework;

namespace ParticleSettings
{
    /// <summary>
    /// How one ParticleSystem looks and moves. Each system reads its own from a plain XML file
    /// under Content/Particles. Angles are in degrees, speeds in pixels per second, times in
    /// seconds.
    /// </summary>
    public class ParticleSystemSettings
    {
        public string TextureName;

        // Particles made by one AddParticles call.
        public int MinNumParticles;
        public int MaxNumParticles;

        public float MinInitialSpeed;
        public float MaxInitialSpeed;

        // The directions particles leave in; 0 to 360 sends them all round.
        public float MinDirectionAngle = 0;
        public float MaxDirectionAngle = 360;

        public float MinLifetime;
        public float MaxLifetime;

        public float MinScale = 1;
        public float MaxScale = 1;

        // Radians per second.
        public float MinRotationSpeed;
        public float MaxRotationSpeed;

        // Share of its speed a particle loses each second.
        public float Drag;

        // Share of the emitter's velocity a particle keeps.
        public float EmitterVelocitySensitivity;

        public Color Color = Color.White;

        // Additive blending brightens where particles overlap; otherwise they are alpha blended.
        public bool AdditiveBlending;
    }
}
