using Microsoft.Xna.Framework.Graphics;

namespace Platformer
{
    /// <summary>
    /// A strip of square frames side by side in one texture.
    /// </summary>
    class Animation
    {
        public Texture2D Texture { get; private set; }

        /// <summary>
        /// Seconds each frame is shown.
        /// </summary>
        public float FrameTime { get; private set; }

        public bool IsLooping { get; private set; }

        /// <summary>
        /// Drawn around the frame's centre (a burst), instead of standing on its bottom centre.
        /// </summary>
        public bool IsCentered { get; private set; }

        public int FrameCount
        {
            get { return Texture.Width / FrameWidth; }
        }

        public int FrameWidth
        {
            get { return Texture.Height; }
        }

        public int FrameHeight
        {
            get { return Texture.Height; }
        }

        public Animation(Texture2D texture, float frameTime, bool isLooping, bool isCentered)
        {
            Texture = texture;
            FrameTime = frameTime;
            IsLooping = isLooping;
            IsCentered = isCentered;
        }
    }
}
