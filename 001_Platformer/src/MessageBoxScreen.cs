/*
 * A popup that asks a question. The message gets the key hints appended, and the screen dims
 * whatever is below it and centres the text. A select raises Accepted and then exits the box,
 * while a cancel only exits it.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Platformer
{
    /// <summary>
    /// A popup that asks a yes/no question over the screens below it.
    /// </summary>
    class MessageBoxScreen : GameScreen
    {
        string message;

        public event EventHandler<PlayerIndexEventArgs> Accepted;

        public MessageBoxScreen(string message)
        {
            this.message = message + "\nSPACE, ENTER, A = YES\nESC, B = NO";

            IsPopup = true;

            TransitionOnTime = TimeSpan.FromSeconds(0.2);
            TransitionOffTime = TimeSpan.FromSeconds(0.2);
        }

        public override void HandleInput(InputState input)
        {
            PlayerIndex playerIndex;

            // The player who asked answers; with no controlling player, anyone may.
            if (input.IsMenuSelect(ControllingPlayer, out playerIndex))
            {
                // Accepted fires before the exit begins; with no subscriber, a select simply
                // closes the box.
                if (Accepted != null)
                    Accepted(this, new PlayerIndexEventArgs(playerIndex));

                ExitScreen();
            }
            else if (input.IsMenuCancel(ControllingPlayer, out playerIndex))
            {
                ExitScreen();
            }
        }

        public override void Draw(GameTime gameTime)
        {
            SpriteBatch spriteBatch = ScreenManager.SpriteBatch;
            SpriteFont font = ScreenManager.Font;
            Viewport viewport = ScreenManager.GraphicsDevice.Viewport;

            // At full alpha this darkens the screens below by two thirds, and the dimming fades
            // along with the box's own transition.
            ScreenManager.FadeBackBufferToBlack(TransitionAlpha * 2 / 3);

            Vector2 textSize = font.MeasureString(message);
            // Half of the leftover space on each side centres the whole multi-line block in the
            // viewport.
            Vector2 textPosition = (new Vector2(viewport.Width, viewport.Height) - textSize) / 2;

            spriteBatch.Begin();
            spriteBatch.DrawString(font, message, textPosition, Color.White * TransitionAlpha);
            spriteBatch.End();
        }
    }
}
