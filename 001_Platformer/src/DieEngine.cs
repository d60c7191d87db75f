/*
 * Builds the particles for a death burst: each new particle starts at the emitter location with a
 * randomly chosen texture, random velocity, spin and size, a red tint and a randomised lifetime.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using System;
using System.Collections.Generic;

namespace Platformer
{
    class DieEngine : ParticleEngine
    {
        Random random;
        private List<Particle> particles;
        private List<Texture2D> textures;
        const int total = 20;
		
        public Vector2 EmitterLocation { get; set; }

        public DieEngine(List<Texture2D> textures, Vector2 location) : base(textures, location)
        {
            EmitterLocation = location;
            this.textures = textures;
            particles = new List<Particle>();
            random = new Random();
        }

        public override Particle GenerateNewParticle()
        {
            Texture2D texture = textures[random.Next(textures.Count)];
            Vector2 position = EmitterLocation;
            // Each axis is 10 times a value in [-1, 1), so a particle flies up to just under 10
            // units per axis in any direction.
            Vector2 velocity = new Vector2
                (
                    10 * (float)(random.NextDouble() * 2 - 1),
                    10 * (float)(random.NextDouble() * 2 -1)
                );

            float angle = 10;
            float angularVelocity = 0.2f * (float)(random.NextDouble() * 2 - 1);
            Color color = Color.Red;
            // Size is a random scale in [0, 1).
            float size = (float)random.NextDouble();
            // The lifetime is 20 plus Next(40), giving 20 to 59 inclusive; a roll of 15 gives 35.
            int ttl = total + random.Next(total*2);

            return new Particle(texture, position, velocity, angle, angularVelocity, color, size, ttl);
        }
    }
}
