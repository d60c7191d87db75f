using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace Platformer
{
    /// <summary>
    /// A background image, stretched to the screen's height and repeated across it, that moves
    /// by scrollRate of the camera's movement.
    /// </summary>
    class Layer
    {
        Texture2D texture;
        float scrollRate;

        public Layer(ContentManager content, string asset, float scrollRate)
        {
            texture = content.Load<Texture2D>(asset);
            this.scrollRate = scrollRate;
        }

        public void Draw(SpriteBatch spriteBatch, float cameraPosition)
        {
            Viewport viewport = spriteBatch.GraphicsDevice.Viewport;
            int height = viewport.Height;
            int width = Math.Max(1, texture.Width * height / texture.Height);

            // The first copy starts at or left of the screen's edge.
            int x = -(int)(cameraPosition * scrollRate) % width;
            if (x > 0)
                x -= width;

            for (; x < viewport.Width; x += width)
            {
                spriteBatch.Draw(texture, new Rectangle(x, 0, width, height), Color.White);
            }
        }
    }
}
