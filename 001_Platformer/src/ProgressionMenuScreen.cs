/*
 * Shows the player's saved totals and medal ribbons. LoadContent works out where the ribbons go
 * from the viewport width and the silver ribbon's width. Draw then writes the stat labels and
 * values in a left column and a right-aligned right column, draws each ribbon lit or darkened
 * against its threshold, and finishes with a half-transparent title bar carrying the title. The
 * single BACK entry is wired to OnCancel. LoadContent must run before Draw, or every ribbon lands
 * at the origin.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Media;
using Microsoft.Xna.Framework.Input;
using System;

namespace Platformer
{
    class ProgressionMenuScreen : MenuScreen
    {
        /// <summary>
        /// Created in LoadContent only when still null, so calling LoadContent again reuses the
        /// same manager.
        /// </summary>
        ContentManager content;

        private string gTitle = "";
        /// <summary>
        /// These ribbon positions are filled in by LoadContent and read by drawRibbons; until then
        /// they stay Vector2.Zero.
        /// </summary>
        private Vector2 bronzePos;
        private Vector2 silverPos;
        private Vector2 goldPos;
        private Vector2 deathsPos;
        private Vector2 playtimePos;
        private Vector2 jumpsPos;
        private Vector2 boltsPos;
        private Vector2 distancePos;
        private Vector2 completePos;

        /// <summary>
        /// These are recomputed on every Draw: the width is the full viewport and the height is the
        /// title's measured height plus 20 px of padding.
        /// </summary>
        int rectWidth;
        int rectHeight;

        /// <summary>
        /// A medal lights once its stat is greater than or equal to the threshold, for example
        /// exactly 1000 deaths is enough.
        /// </summary>
        private readonly int MEDAL_DISTANCE = 10000000;
        private readonly int MEDAL_BOLTS = 10000;
        private readonly int MEDAL_DEATHS = 1000;
        private readonly int MEDAL_JUMPS = 10000;
        /// <summary>
        /// This TimeSpan(10, 0, 0) is ten hours of total play time, compared against the saved
        /// Elapsed value.
        /// </summary>
        private readonly TimeSpan MEDAL_TIME = new TimeSpan(10, 0, 0);

        /// <summary>
        /// The title passed in is drawn centred inside the translucent bar at the top.
        /// </summary>
        public ProgressionMenuScreen(string gTitle)
            : base("Progression")
        {
            this.gTitle = gTitle;
            
            // Create our menu entries.
            MenuEntry backMenuEntry = new MenuEntry("BACK");

            // Hook up menu event handlers.
            backMenuEntry.Selected += OnCancel;

            // Add entries to the menu.
            MenuEntries.Add(backMenuEntry);            
        }

        /// <summary>
        /// base.Draw runs before this batch is opened, so everything below is drawn over whatever
        /// the base screen renders.
        /// </summary>
        public override void Draw(GameTime gameTime)
        {
            base.Draw(gameTime);
            SpriteBatch spriteBatch = ScreenManager.SpriteBatch;
            SpriteFont font = ScreenManager.Font2;

            rectWidth = ScreenManager.GraphicsDevice.Viewport.Width;
            // The title height is measured with Font2, the same font used to draw it, plus 20 px
            // for the bar.
            rectHeight = (int)font.MeasureString(gTitle).Y + 20;

            Vector2 origin = new Vector2(0, font.LineSpacing / 2);
            // This centres the title horizontally: with a 1280 px viewport and a 300 px title, x =
            // 640 - 150 = 490, and y is fixed at 100.
            Vector2 stringOrigin = new Vector2(ScreenManager.GraphicsDevice.Viewport.Width/2 - font.MeasureString(gTitle).X/2, 100);
            // The bar starts at y 60 and spans the full width.
            Vector2 rectOrigin = new Vector2(0, 60);

            spriteBatch.Begin();

            float scale = 1f;
            // start and start2 are the vertical cursors of the left and right columns, both
            // starting at y 190.
            float start = 190;
            float start2 = 190;
            float xOffset = 60;
            // The right column is right-aligned to a point 60 px in from the right edge.
            float xOffset2 = ScreenManager.GraphicsDevice.Viewport.Width - 60;
            // Both colours are multiplied by TransitionAlpha so the text fades in and out with the
            // screen transition.
            Color stringColor = new Color(14, 213, 253) * TransitionAlpha;
            Color intColor = Color.White * TransitionAlpha;

            //Left start values
            spriteBatch.DrawString(font, "TOTAL PLAY TIME", new Vector2(xOffset, start), stringColor,
                   0f, new Vector2(0, 38), scale, SpriteEffects.None, 0f);
            // Each label or value moves the cursor down by ScreenManager.Font's line spacing,
            // while the text itself is drawn with Font2. The (0, 38) origin on every DrawString
            // draws each string 38 px above its cursor.
            start += ScreenManager.Font.LineSpacing;
            // Elapsed is a TimeSpan, so it prints in the TimeSpan's default format.
            spriteBatch.DrawString(font, PublicStats.gameStats.Elapsed.ToString(), new Vector2(xOffset, start), intColor,
                   0f, new Vector2(0, 38), scale, SpriteEffects.None, 0f);
            start += ScreenManager.Font.LineSpacing;

            spriteBatch.DrawString(font, "TOTAL JUMPS", new Vector2(xOffset, start), stringColor,
                    0f, new Vector2(0, 38), scale, SpriteEffects.None, 0f);
            start += ScreenManager.Font.LineSpacing;
            spriteBatch.DrawString(font, PublicStats.gameStats.Jumps.ToString(), new Vector2(xOffset, start), intColor,
                   0f, new Vector2(0, 38), scale, SpriteEffects.None, 0f);
            start += ScreenManager.Font.LineSpacing;

            spriteBatch.DrawString(font, "TOTAL DISTANCE", new Vector2(xOffset, start), stringColor,
                   0f, new Vector2(0, 38), scale, SpriteEffects.None, 0f);
            start += ScreenManager.Font.LineSpacing;
            spriteBatch.DrawString(font, PublicStats.gameStats.Distance.ToString(), new Vector2(xOffset, start), intColor,
                   0f, new Vector2(0, 38), scale, SpriteEffects.None, 0f);

            //Right start values
            xOffset2 -= font.MeasureString("TOTAL DEATHS").X * scale;

            // Before each right-column string, its measured width is subtracted so that it ends at
            // xOffset2. With a 1280 px viewport and a 200 px label, it is drawn at 1220 - 200 =
            // 1020, and the next line adds 200 back.
            spriteBatch.DrawString(font, "TOTAL DEATHS", new Vector2(xOffset2, start2), stringColor,
                   0f, new Vector2(0, 38), scale, SpriteEffects.None, 0f);
            xOffset2 += font.MeasureString("TOTAL DEATHS").X * scale;
            start2 += ScreenManager.Font.LineSpacing;

            // Values are right-aligned the same way, so numbers of different lengths all end at
            // the same edge.
            xOffset2 -= font.MeasureString(PublicStats.gameStats.Deaths.ToString()).X * scale;

            spriteBatch.DrawString(font, PublicStats.gameStats.Deaths.ToString(), new Vector2(xOffset2, start2), intColor,
                   0f, new Vector2(0, 38), scale, SpriteEffects.None, 0f);
            xOffset2 += font.MeasureString(PublicStats.gameStats.Deaths.ToString()).X * scale;
            start2 += ScreenManager.Font.LineSpacing;

            xOffset2 -= font.MeasureString("TOTAL BOLTS").X * scale;
            
            spriteBatch.DrawString(font, "TOTAL BOLTS", new Vector2(xOffset2, start2), stringColor,
                   0f, new Vector2(0, 38), scale, SpriteEffects.None, 0f);
            xOffset2 += font.MeasureString("TOTAL BOLTS").X * scale;
            start2 += ScreenManager.Font.LineSpacing;

            // The value under TOTAL BOLTS is the Stars count, which also decides the bolts medal.
            xOffset2 -= font.MeasureString(PublicStats.gameStats.Stars.ToString()).X * scale;

            spriteBatch.DrawString(font, PublicStats.gameStats.Stars.ToString(), new Vector2(xOffset2, start2), intColor,
                   0f, new Vector2(0, 38), scale, SpriteEffects.None, 0f);
            xOffset2 += font.MeasureString(PublicStats.gameStats.Stars.ToString()).X * scale;
            start2 += ScreenManager.Font.LineSpacing;

            xOffset2 -= font.MeasureString("LEVEL COMPLETE").X * scale;
            
            spriteBatch.DrawString(font, "LEVEL COMPLETE", new Vector2(xOffset2, start2), stringColor,
                   0f, new Vector2(0, 38), scale, SpriteEffects.None, 0f);
            xOffset2 += font.MeasureString("LEVEL COMPLETE").X * scale;
            start2 += ScreenManager.Font.LineSpacing;

            // The furthest percent is printed with a "%" suffix and measured together with it, so
            // the suffix is included in the alignment.
            xOffset2 -= font.MeasureString(PublicStats.gameStats.Furthest.ToString() + "%").X * scale;

            spriteBatch.DrawString(font, PublicStats.gameStats.Furthest.ToString() + "%", new Vector2(xOffset2, start2), intColor,
                   0f, new Vector2(0, 38), scale, SpriteEffects.None, 0f);
            xOffset2 -= font.MeasureString(PublicStats.gameStats.Furthest.ToString() + "%").X * scale;

            // The ribbons are drawn after the stat text and before the title bar, inside the same
            // batch.
            drawRibbons(spriteBatch);

            // Set up our new rectangle
            Texture2D blank = new Texture2D(ScreenManager.GraphicsDevice, rectWidth, rectHeight);
            // Every pixel is set to white so that the tint in the Draw call alone sets the bar's
            // colour.
            Color[] colour = new Color[rectWidth * rectHeight];
            for (int i = 0; i < colour.Length; ++i)
            {
                colour[i] = Color.White;
            }
            blank.SetData(colour);

            // A white texture tinted Black * 0.5 gives a half-transparent black bar, which also
            // fades with TransitionAlpha.
            spriteBatch.Draw(blank, rectOrigin, Color.Black * 0.5f * TransitionAlpha);

            // Menu text
            spriteBatch.DrawString(font, gTitle, stringOrigin, 
                intColor, 0, origin, scale, SpriteEffects.None, 0);

            spriteBatch.End();
            // The texture is disposed only after End, because the SpriteBatch sends its queued
            // draws at End.
            blank.Dispose();
        }

        /// <summary>
        /// Each medal slot always draws one texture: the lit one when its condition holds,
        /// otherwise its darkened "Black" variant.
        /// </summary>
        private void drawRibbons(SpriteBatch spriteBatch)
        {
            // -------------------------- Percent --------------------------------
            if (PublicStats.gameStats.Furthest >= 33)
                spriteBatch.Draw(PreloadGraphics.Bronze, bronzePos, Color.White * TransitionAlpha);
            else
                spriteBatch.Draw(PreloadGraphics.BronzeBlack, bronzePos, Color.White * TransitionAlpha);

            // The percent ribbons use thresholds of 33, 66 and 100 on Furthest. A Furthest of 70
            // lights bronze and silver but leaves gold dark.
            if (PublicStats.gameStats.Furthest >= 66)
                spriteBatch.Draw(PreloadGraphics.Silver, silverPos, Color.White * TransitionAlpha);
            else
                spriteBatch.Draw(PreloadGraphics.SilverBlack, silverPos, Color.White * TransitionAlpha);

            if (PublicStats.gameStats.Furthest >= 100)
                spriteBatch.Draw(PreloadGraphics.Gold, goldPos, Color.White * TransitionAlpha);
            else
                spriteBatch.Draw(PreloadGraphics.GoldBlack, goldPos, Color.White * TransitionAlpha);

            // -------------------------- Other Medals --------------------------------

            if (PublicStats.gameStats.Deaths >= MEDAL_DEATHS)
                spriteBatch.Draw(PreloadGraphics.DeathsTex, deathsPos, Color.White * TransitionAlpha);
            else
                spriteBatch.Draw(PreloadGraphics.DeathBlack, deathsPos, Color.White * TransitionAlpha);

            // Elapsed must reach the ten-hour MEDAL_TIME.
            if (PublicStats.gameStats.Elapsed >= MEDAL_TIME)
                spriteBatch.Draw(PreloadGraphics.PlaytimeTex, playtimePos, Color.White * TransitionAlpha);
            else
                spriteBatch.Draw(PreloadGraphics.PlaytimeBlack, playtimePos, Color.White * TransitionAlpha);

            if (PublicStats.gameStats.Jumps >= MEDAL_JUMPS)
                spriteBatch.Draw(PreloadGraphics.JumpsTex, jumpsPos, Color.White * TransitionAlpha);
            else
                spriteBatch.Draw(PreloadGraphics.JumpBlack, jumpsPos, Color.White * TransitionAlpha);

            if (PublicStats.gameStats.Stars >= MEDAL_BOLTS)
                spriteBatch.Draw(PreloadGraphics.BoltsTex, boltsPos, Color.White * TransitionAlpha);
            else
                spriteBatch.Draw(PreloadGraphics.BoltBlack, boltsPos, Color.White * TransitionAlpha);

            if (PublicStats.gameStats.Distance >= MEDAL_DISTANCE)
                spriteBatch.Draw(PreloadGraphics.DistanceTex, distancePos, Color.White * TransitionAlpha);
            else
                spriteBatch.Draw(PreloadGraphics.DistanceBlack, distancePos, Color.White * TransitionAlpha);

            // The complete medal needs both every star collected and Furthest at 100 or more;
            // either alone leaves it dark.
            if (PublicStats.gameStats.AllStarsCollected && PublicStats.gameStats.Furthest >= 100)
                spriteBatch.Draw(PreloadGraphics.CompleteTex, completePos, Color.White * TransitionAlpha);
            else
                spriteBatch.Draw(PreloadGraphics.CompleteBlack, completePos, Color.White * TransitionAlpha);
        }

        /// <summary>
        /// The ribbons form a three-by-three grid: three columns spaced by the silver ribbon's
        /// width, on rows at y 140, 256 and 372.
        /// </summary>
        public override void LoadContent()
        {
            base.LoadContent();

            if (content == null)
                content = new ContentManager(ScreenManager.Game.Services, "Content");

            // The column spacing is the silver ribbon's width. With a 1280 px viewport and space
            // 100, the columns start at x 440, 590 and 740. The middle ribbon is centred on
            // screen, and each outer one sits half a ribbon width away from it.
            float space = PreloadGraphics.Silver.Width;
            // ----------------- Percent positions -------------------
            bronzePos = new Vector2(ScreenManager.GraphicsDevice.Viewport.Width / 2 - space * 2, 140);
            // The middle column at centre minus half a ribbon width centres a ribbon that is space
            // wide.
            silverPos = new Vector2(ScreenManager.GraphicsDevice.Viewport.Width / 2 - space / 2, 140);
            goldPos = new Vector2(ScreenManager.GraphicsDevice.Viewport.Width / 2 + space, 140);
            // ------------------ Medal positions-------------------
            deathsPos = new Vector2(ScreenManager.GraphicsDevice.Viewport.Width / 2 - space * 2, 256);
            // The medal rows reuse the same three x positions, so each column lines up with the
            // percent ribbons above it.
            playtimePos = new Vector2(ScreenManager.GraphicsDevice.Viewport.Width / 2 - space / 2, 256);
            jumpsPos = new Vector2(ScreenManager.GraphicsDevice.Viewport.Width / 2 + space, 256);
            boltsPos = new Vector2(ScreenManager.GraphicsDevice.Viewport.Width / 2 - space * 2, 372);
            distancePos = new Vector2(ScreenManager.GraphicsDevice.Viewport.Width / 2 - space / 2, 372);
            completePos = new Vector2(ScreenManager.GraphicsDevice.Viewport.Width/2 + space, 372);
        }
    }
}
