/*
 * Draws a fixed set of instruction lines on top of the menu base class's own drawing. Each line is
 * centred across the screen, and the lines stack downward from y = 80. The single BACK entry
 * cancels just like the menu's cancel input does.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Platformer
{
    /// <summary>
    /// The instructions: the controls the game reads and what the runners meet.
    /// </summary>
    class HelpMenuScreen : MenuScreen
    {
        static readonly string[] lines =
        {
            "BOTH RUNNERS RUN RIGHT ON THEIR OWN.",
            "RED FLIPS GRAVITY: X KEY OR LEFT BUMPER.",
            "PURPLE FLIPS GRAVITY: C KEY OR RIGHT BUMPER.",
            "A FLIP NEEDS SPEED: RUN OVER A SPEEDER FIRST.",
            "COLLECT BOLTS. ENEMIES AND FALLING OUT KILL.",
            "ESC, BACK OR START PAUSES.",
        };

        public HelpMenuScreen()
            : base("Help")
        {
            MenuEntry backMenuEntry = new MenuEntry("BACK");

            backMenuEntry.Selected += OnCancel;

            MenuEntries.Add(backMenuEntry);
        }

        public override void Draw(GameTime gameTime)
        {
            // The base menu draws first, so these lines sit on top of its title and entries.
            base.Draw(gameTime);

            SpriteBatch spriteBatch = ScreenManager.SpriteBatch;
            SpriteFont font = ScreenManager.Font;
            Viewport viewport = ScreenManager.GraphicsDevice.Viewport;
            // Scaling by TransitionAlpha fades the text in and out along with the screen.
            Color color = Color.White * TransitionAlpha;

            spriteBatch.Begin();

            Vector2 position = new Vector2(0, 80);

            foreach (string line in lines)
            {
                // Each line is measured on its own, so lines of different lengths are each
                // centred.
                position.X = viewport.Width / 2 - font.MeasureString(line).X / 2;
                spriteBatch.DrawString(font, line, position, color);
                position.Y += font.LineSpacing;
            }

            spriteBatch.End();
        }
    }
}
