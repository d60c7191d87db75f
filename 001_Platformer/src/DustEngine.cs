using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Platformer
{
    /// <summary>
    /// The dust a runner kicks up behind it: faster after each speeder, and colourful at sprint
    /// speed.
    /// </summary>
    class DustEngine : ParticleEngine
    {
        static readonly Vector2 BaseVelocity = new Vector2(-2f, 0f);

        Random random = new Random();
        Vector2 velocity = BaseVelocity;
        Color color = Color.Gray;

        public DustEngine(List<Texture2D> textures, Vector2 location) : base(textures, location)
        {
        }

        public override Particle GenerateNewParticle()
        {
            Texture2D texture = Textures[random.Next(Textures.Count)];
            Vector2 spread = new Vector2((float)random.NextDouble() - 0.5f, (float)random.NextDouble() - 0.5f);

            return new Particle(texture, EmitterLocation, velocity + spread, 0f,
                                0.1f * (float)(random.NextDouble() * 2 - 1), color * 0.5f,
                                0.5f + (float)random.NextDouble() * 0.5f, 10 + random.Next(10));
        }

        /// <summary>
        /// Back to the plain grey dust of the base speed.
        /// </summary>
        public void resetVelocity()
        {
            velocity = BaseVelocity;
            color = Color.Gray;
        }

        /// <summary>
        /// A speeder boost throws the dust further back.
        /// </summary>
        public void UpdateVelocities()
        {
            velocity += BaseVelocity;
        }

        /// <summary>
        /// At sprint speed each update picks a new bright colour.
        /// </summary>
        public void UpdateColors()
        {
            color = new Color(random.Next(128, 256), random.Next(128, 256), random.Next(128, 256));
        }
    }
}
