/*
 * Produces explosion particles: each GenerateNewParticle call starts one particle at
 * EmitterLocation with a random texture, direction, spin, size and lifetime and a fixed RGB tint.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;


namespace Platformer
{
    class ExplodeEngine : ParticleEngine
    {
        private Random random;
        private List<Particle> particles;
        private List<Texture2D> textures;
        public Vector2 EmitterLocation { get; set; }
        private const int total = 20;

        /// <summary>
        /// Keeps its own copies of the textures and the location, which GenerateNewParticle reads,
        /// besides passing them to the base constructor.
        /// </summary>
        public ExplodeEngine(List<Texture2D> textures, Vector2 location) : base(textures, location) {
            this.EmitterLocation = location;
            this.textures = textures;
            this.particles = new List<Particle>();
            random = new Random();
        }

        public override Particle GenerateNewParticle() {
            // An empty texture list makes this index throw, since Next(0) returns 0.
            Texture2D texture = textures[random.Next(textures.Count)];
            var position = EmitterLocation;
            // Each component is 10 times a value in [-1, 1), so the burst spreads in every
            // direction.
            var velocity = new Vector2(
                            10f * (float)(random.NextDouble() * 2 - 1),
                            10f * (float)(random.NextDouble() * 2 - 1));
            float angle = 10f;
            float angularVelocity = 0.2f * (float)(random.NextDouble() * 2 - 1);
            Color color = new Color(253, 255, 90);
            float size = (float)random.NextDouble();
            // Lifetime is 20 plus 0 to 39, so it ranges from 20 to 59.
            int life = total + random.Next(40);
            return new Particle(texture, position, velocity, angle,
                                    angularVelocity, color, size, life);
        }
    }
}
