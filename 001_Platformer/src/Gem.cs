using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;

namespace Platformer
{
    /// <summary>
    /// A bolt: it bobs in the middle of its tile until a runner touches it.
    /// </summary>
    class Gem
    {
        const float BounceHeight = 0.18f;
        const float BounceRate = 3.0f;

        Texture2D texture;
        Vector2 origin;
        SoundEffect collectedSound;

        Vector2 basePosition;
        float bounce;

        public Level Level { get; private set; }

        /// <summary>
        /// The tile it stands on, so a collected bolt can be put back.
        /// </summary>
        public Vector2 TilePosition { get; private set; }

        public Vector2 Position
        {
            get { return basePosition + new Vector2(0.0f, bounce); }
        }

        public Circle BoundingCircle
        {
            get { return new Circle(Position, Tile.Width / 3.0f); }
        }

        public Gem(Level level, Vector2 position, Vector2 tilePosition)
        {
            Level = level;
            basePosition = position;
            TilePosition = tilePosition;

            texture = level.Content.Load<Texture2D>("Sprites/Gem");
            origin = new Vector2(texture.Width / 2.0f, texture.Height / 2.0f);
            collectedSound = level.Content.Load<SoundEffect>("Sounds/GemCollected");
        }

        /// <summary>
        /// Bobs up and down; gems further right are further along the wave.
        /// </summary>
        public void Update(GameTime gameTime)
        {
            double t = gameTime.TotalGameTime.TotalSeconds * BounceRate + Position.X * -0.75f;
            bounce = (float)Math.Sin(t) * BounceHeight * texture.Height;
        }

        public void OnCollected(Player collectedBy)
        {
            if (PublicStats.gameStats.Sound)
                collectedSound.Play();
        }

        public void Draw(GameTime gameTime, SpriteBatch spriteBatch)
        {
            spriteBatch.Draw(texture, Position, null, Color.White, 0.0f, origin, 1.0f, SpriteEffects.None, 0.0f);
        }
    }
}
