using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Platformer
{
    /// <summary>
    /// Plays one animation at a time.
    /// </summary>
    struct AnimationPlayer
    {
        public Animation Animation { get; private set; }

        public int FrameIndex { get; private set; }

        float time;

        /// <summary>
        /// The point of the frame that is drawn at the position.
        /// </summary>
        public Vector2 Origin
        {
            get
            {
                return Animation.IsCentered ?
                    new Vector2(Animation.FrameWidth / 2.0f, Animation.FrameHeight / 2.0f) :
                    new Vector2(Animation.FrameWidth / 2.0f, Animation.FrameHeight);
            }
        }

        /// <summary>
        /// Starts an animation from its first frame, unless it is the one already playing.
        /// </summary>
        public void PlayAnimation(Animation animation)
        {
            if (Animation == animation)
                return;

            Animation = animation;
            FrameIndex = 0;
            time = 0.0f;
        }

        /// <summary>
        /// Advances the frames unless paused, then draws the current one.
        /// </summary>
        public void Draw(GameTime gameTime, SpriteBatch spriteBatch, Vector2 position, SpriteEffects spriteEffects, bool paused)
        {
            if (Animation == null)
                throw new NotSupportedException("No animation is currently playing.");

            if (!paused)
            {
                time += (float)gameTime.ElapsedGameTime.TotalSeconds;

                while (time > Animation.FrameTime)
                {
                    time -= Animation.FrameTime;

                    if (Animation.IsLooping)
                        FrameIndex = (FrameIndex + 1) % Animation.FrameCount;
                    else
                        FrameIndex = Math.Min(FrameIndex + 1, Animation.FrameCount - 1);
                }
            }

            Rectangle source = new Rectangle(FrameIndex * Animation.FrameWidth, 0, Animation.FrameWidth, Animation.FrameHeight);

            spriteBatch.Draw(Animation.Texture, position, source, Color.White, 0.0f, Origin, 1.0f, spriteEffects, 0.0f);
        }
    }
}
