/*
 * Shown after a level ends. The constructor marks the finished level in the shared stats and saves
 * them when a save device exists. The screen then draws a title and the credit pairs. It hands the
 * background and a new main menu to the loading screen after eight seconds or when select or
 * cancel is pressed.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Platformer.Screens
{
    /// <summary>
    /// Shown when the exit is reached: marks the level complete, shows the credits and then goes
    /// back to the main menu.
    /// </summary>
    class CreditScreen : GameScreen
    {
        static readonly TimeSpan ShowTime = TimeSpan.FromSeconds(8);

        /// <summary>
        /// These are pairs of lines: each even index is a heading drawn in the accent colour, and
        /// the odd line after it holds the names, drawn in white.
        /// </summary>
        static readonly string[] credits =
        {
            "PROGRAMMING BY", "JORDAN BLAKE",
            "ART & GAME DESIGN BY", "SAM BLAKE & JORDAN BLAKE",
            "TILE ART DESIGN BY", "PIXELSMITH",
            "MUSIC BY", "TUNEWRIGHT & SOUNDFOX",
        };

        string title;
        PlayerIndex player;
        /// <summary>
        /// This is summed from every update's elapsed time, so the time spent transitioning on
        /// counts towards ShowTime.
        /// </summary>
        TimeSpan shown;

        public CreditScreen(LevelTypes levelType, PlayerIndex player)
        {
            this.player = player;

            TransitionOnTime = TimeSpan.FromSeconds(1);
            TransitionOffTime = TimeSpan.FromSeconds(0.5);

            switch (levelType)
            {
                case LevelTypes.Main:
                    PublicStats.gameStats.HasCompletedGame = true;
                    break;
                case LevelTypes.Basics:
                    PublicStats.gameStats.HasCompletedBasics = true;
                    break;
                case LevelTypes.Switching:
                    PublicStats.gameStats.HasCompletedSwitching = true;
                    break;
                case LevelTypes.Speeding:
                    PublicStats.gameStats.HasCompletedSpeed = true;
                    break;
            }

            // For example, LevelTypes.Switching gives "SWITCHING COMPLETE". A level type the
            // switch does not name still gets a title but sets no flag.
            title = levelType.ToString().ToUpper() + " COMPLETE";

            if (PreLoadConfirm.hasSaveDevice)
            {
                PublicStats.gameStats.SaveStats();
            }
        }

        public override void Update(GameTime gameTime, bool otherScreenHasFocus, bool coveredByOtherScreen)
        {
            base.Update(gameTime, otherScreenHasFocus, coveredByOtherScreen);

            shown += gameTime.ElapsedGameTime;

            // The IsExiting check means the timer asks for the menu only while this screen is not
            // already leaving.
            if (shown > ShowTime && !IsExiting)
                BackToMenu();
        }

        public override void HandleInput(InputState input)
        {
            PlayerIndex playerIndex;

            if (input.IsMenuSelect(ControllingPlayer, out playerIndex) ||
                input.IsMenuCancel(ControllingPlayer, out playerIndex))
            {
                BackToMenu();
            }
        }

        void BackToMenu()
        {
            LoadingScreen.Load(ScreenManager, false, player, new BackgroundScreen(), new MainMenuScreen(false));
        }

        public override void Draw(GameTime gameTime)
        {
            SpriteBatch spriteBatch = ScreenManager.SpriteBatch;
            SpriteFont font = ScreenManager.Font2;
            Viewport viewport = ScreenManager.GraphicsDevice.Viewport;
            Color bigColor = new Color(14, 213, 253) * TransitionAlpha;
            Color smallColor = Color.White * TransitionAlpha;

            spriteBatch.Begin();

            Vector2 position = new Vector2(viewport.Width / 2 - font.MeasureString(title).X / 2, 80);
            spriteBatch.DrawString(font, title, position, smallColor);
            position.Y += font.LineSpacing * 2;

            for (int i = 0; i < credits.Length; i++)
            {
                // Credit lines are drawn at half scale, so half of their drawn width is a quarter
                // of the measured width, and subtracting it centres them. For example, a 400-pixel
                // line on a 1280-pixel screen starts at 640 - 100 = 540.
                position.X = viewport.Width / 2 - font.MeasureString(credits[i]).X / 4;
                spriteBatch.DrawString(font, credits[i], position, i % 2 == 0 ? bigColor : smallColor,
                                       0, Vector2.Zero, 0.5f, SpriteEffects.None, 0);
                // Stepping down by 0.6 of a full line spacing keeps the half-scale lines close
                // together.
                position.Y += font.LineSpacing * 0.6f;
            }

            spriteBatch.End();
        }
    }
}
