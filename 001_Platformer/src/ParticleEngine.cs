using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Platformer
{
    /// <summary>
    /// Emits particles made by the subclass, which also decides where they start.
    /// </summary>
    abstract class ParticleEngine
    {
        /// <summary>
        /// Particles added by each fire().
        /// </summary>
        const int ParticlesPerFire = 10;

        readonly List<Particle> live = new List<Particle>();

        protected List<Texture2D> Textures { get; private set; }

        public Vector2 EmitterLocation { get; set; }

        protected ParticleEngine(List<Texture2D> textures, Vector2 location)
        {
            Textures = textures;
            EmitterLocation = location;
        }

        public abstract Particle GenerateNewParticle();

        public void fire()
        {
            for (int i = 0; i < ParticlesPerFire; i++)
            {
                live.Add(GenerateNewParticle());
            }
        }

        /// <summary>
        /// Moves every particle and drops the ones whose time is up.
        /// </summary>
        public void Update()
        {
            for (int i = 0; i < live.Count; i++)
            {
                live[i].Update();

                if (live[i].TTL <= 0)
                    live.RemoveAt(i--);
            }
        }

        /// <summary>
        /// Draws in screen space, in a batch of its own.
        /// </summary>
        public void Draw(SpriteBatch spriteBatch)
        {
            spriteBatch.Begin(SpriteSortMode.Deferred, BlendState.Additive);

            foreach (Particle particle in live)
            {
                particle.Draw(spriteBatch);
            }

            spriteBatch.End();
        }
    }
}
