/*
 * Holds one particle's texture, position, velocity, spin, tint, scale and remaining lifetime. Each
 * Update counts the lifetime down, then moves and spins the particle by a fixed step per call
 * rather than per second. Draw renders it rotated and scaled around its texture's centre.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Platformer
{
    /// <summary>
    /// One particle: it moves and spins every update until its time to live runs out.
    /// </summary>
    class Particle
    {
        public Texture2D Texture { get; private set; }
        public Vector2 Position { get; private set; }
        public Vector2 Velocity { get; private set; }
        public float Angle { get; private set; }
        public float AngularVelocity { get; private set; }
        public Color Color { get; private set; }
        public float Size { get; private set; }

        /// <summary>
        /// Updates left to live.
        /// </summary>
        public int TTL { get; private set; }

        public Particle(Texture2D texture, Vector2 position, Vector2 velocity,
                        float angle, float angularVelocity, Color color, float size, int ttl)
        {
            Texture = texture;
            Position = position;
            Velocity = velocity;
            Angle = angle;
            AngularVelocity = angularVelocity;
            Color = color;
            Size = size;
            TTL = ttl;
        }

        public void Update()
        {
            // ParticleEngine drops a particle once its TTL reaches zero after an update, so a TTL
            // of 10 gives ten moves.
            TTL--;
            Position += Velocity;
            Angle += AngularVelocity;
        }

        public void Draw(SpriteBatch spriteBatch)
        {
            // These are integer halves, so a 15-pixel texture turns about (7, 7), not (7.5, 7.5).
            Vector2 origin = new Vector2(Texture.Width / 2, Texture.Height / 2);

            spriteBatch.Draw(Texture, Position, null, Color, Angle, origin, Size, SpriteEffects.None, 0f);
        }
    }
}
