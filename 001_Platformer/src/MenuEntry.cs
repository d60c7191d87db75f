#region Using Statements
using System;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
#endregion

namespace Platformer
{
    /// <summary>
    /// Helper class represents a single entry in a MenuScreen. By default this
    /// just draws the entry text string, but it can be customized to display menu
    /// entries in different ways. This also provides an event that will be raised
    /// when the menu entry is selected.
    /// </summary>
    class MenuEntry
    {
        #region Fields

        string text;

        /// <summary>
        /// Written during Draw and read by MenuScreen when laying out the next frame.
        /// </summary>
        public bool isSelected;

        /// <summary>
        /// Ranges from 0 to 2. It is written in Draw and read back by MenuScreen's layout.
        /// </summary>
        public float pulsate;


        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the text of this menu entry.
        /// </summary>
        public string Text
        {
            get { return text; }
            set { text = value; }
        }


        /// <summary>
        /// Gets or sets the position at which to draw this menu entry.
        /// </summary>
        public Vector2 Position
        {
            get { return position; }
            set { position = value; }
        }
        Vector2 position;


        /// <summary>
        /// The current menu entry selection fade, a value between
        /// zero and one, where zero means not selected and one means selected.
        /// </summary>
        float selectionFade;

        #endregion

        #region Events


        /// <summary>
        /// An event that is raised when the entry is selected.
        /// </summary>
        public event EventHandler<PlayerIndexEventArgs> Selected;


        /// <summary>
        /// Method for raising the Selected event.
        /// </summary>
        protected internal virtual void OnSelectEntry(PlayerIndex playerIndex)
        {
            // An entry with no handlers does nothing when chosen.
            if (Selected != null)
                Selected(this, new PlayerIndexEventArgs(playerIndex));
        }


        #endregion

        #region Initialization


        /// <summary>
        /// Constructs a new menu entry with the specified text.
        /// </summary>
        public MenuEntry(string text)
        {
            this.text = text;
        }


        #endregion

        #region Update and Draw


        /// <summary>
        /// Updates the menu entry.
        /// </summary>
        public virtual void Update(MenuScreen screen, bool isSelected,
                                                      GameTime gameTime)
        {
            // there are 60 updates per second
            // 60 / 4 = 15 frames per sec to fade properly
            float fadeSpeed = (float)gameTime.ElapsedGameTime.TotalSeconds * 4;

            // At 4 units per second a full fade takes 0.25 seconds, whatever the frame rate. The
            // value is clamped to the range 0 to 1.
            if (isSelected)
                selectionFade = Math.Min(selectionFade + fadeSpeed, 1);
            else
                selectionFade = Math.Max(selectionFade - fadeSpeed, 0);
        }


        /// <summary>
        /// Draws the menu entry. This can be overridden to customize the appearance.
        /// </summary>
        public virtual void Draw(MenuScreen screen, bool isSelected,
                                                    GameTime gameTime)
        {
            // Kept for the next layout pass, which shifts the selected entry left.
            this.isSelected = isSelected;

            // Draw the selected entry in black, otherwise white.
            Color white = Color.White;
            Color black = Color.Black;
            Color color = isSelected ? black : white;

            // Pulsate the size of the selected menu entry.
            double time = gameTime.TotalGameTime.TotalSeconds;

            // Swings from 0 to 2 with a period of 2π / 6, about 1.05 seconds. It is recomputed for
            // every entry, not only the selected one.
            pulsate = (float)Math.Sin(time * 6) + 1;

            // With selectionFade at 1, the scale runs from 1 to 1.1. Unselected entries stay at 1.
            float scale = 1 + pulsate * 0.05f * selectionFade;

            // Modify the alpha to fade text out during transitions.
            color *= screen.TransitionAlpha;

            // Draw the text, centered vertically on its line.
            ScreenManager manager = screen.ScreenManager;
            SpriteBatch spriteBatch = manager.SpriteBatch;
            SpriteFont font = manager.Font2;

            // The origin sits at half the line spacing, so Position.Y is the vertical centre of
            // the text.
            Vector2 origin = new Vector2(0, font.LineSpacing / 2);

            spriteBatch.DrawString(font, text, Position, color, 0, origin, scale, SpriteEffects.None, 0);
        }


        /// <summary>
        /// Queries how much space this menu entry requires in height (font size)
        /// </summary>
        public virtual int GetHeight(MenuScreen screen)
        {
            return screen.ScreenManager.Font2.LineSpacing;
        }


        /// <summary>
        /// Queries how much space this menu entry requires in width
        /// </summary>
        public virtual int GetWidth(MenuScreen screen)
        {
            // Measures unscaled text, so the pulsing size does not feed into the centring width.
            return (int)screen.ScreenManager.Font2.MeasureString(Text).X;
        }
        #endregion
    }
}
