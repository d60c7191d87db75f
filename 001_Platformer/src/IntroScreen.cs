using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace Platformer
{
    class IntroScreen : GameScreen
    {



        // Const values
        const int timeToLoad = 30 * 15;

        // The song for the entire thing
        private Song BackgroundSong;

        // Loading info
        bool loadingIsSlow;
        GameScreen[] screensToLoad;
        int timer;

        // Graphics content
        ContentManager content;

        Texture2D shadowLayer;
        Texture2D splashScreen;

        Viewport viewport;
        Vector2 viewportCenter;

        Vector2 origin;

        Vector2 shadowPos;

        SpriteBatch spriteBatch;

        public IntroScreen(bool loadingIsSlow, GameScreen[] screensToLoad)
        {
            this.loadingIsSlow = loadingIsSlow;
            this.screensToLoad = screensToLoad;
            this.shadowPos = new Vector2(-100, 0);
            // The long fade-in lets the splash appear gradually while the preloading below runs.
            TransitionOnTime = TimeSpan.FromSeconds(3.5f);
        }

        public override void LoadContent()
        {
            viewport = ScreenManager.GraphicsDevice.Viewport;
            viewportCenter = new Vector2(viewport.Width, viewport.Height) / 2;
            origin = viewportCenter;
            spriteBatch = ScreenManager.SpriteBatch;

            if (content == null)
                content = new ContentManager(ScreenManager.Game.Services, "Content");
            // Load the splash screen

            splashScreen = content.Load<Texture2D>("CompanyLogo");
            shadowLayer = content.Load<Texture2D>("Overlays/shadowLayer");

            BackgroundSong = content.Load<Song>("Sounds/Starlight");

            // Try to play the song
            try
            {
                MediaPlayer.IsRepeating = true;
                MediaPlayer.Play(BackgroundSong);
            }
            catch
            {
                //Just leave it be
            }

            // Preload graphics
            PreloadGraphics.LoadGraphics(content);
            PreloadAudio.LoadAudio(content);
            
            // Our base level will be main
            PreloadLevel.LoadTiles(content, LevelTypes.Main);
            PreloadLevel.LoadLevel(ScreenManager.Game.Services, LevelTypes.Main);

            base.LoadContent();
        }

        /// <summary>
        /// Updates the loading screen.
        /// </summary>
        public override void Update(GameTime gameTime, bool otherScreenHasFocus,
                                                       bool coveredByOtherScreen)
        {
            base.Update(gameTime, otherScreenHasFocus, coveredByOtherScreen);

            // The shadow overlay slides right by 3 pixels on every update, starting off-screen at
            // -100.
            shadowPos.X += 3;

            // Check if the time has elapsed
            this.timer++;
            // At 30 * 15 updates, about 15 seconds at 30 updates per second, the intro removes
            // itself and pushes the queued screens, skipping null entries.
            if (this.timer > timeToLoad)
            {
                // Remove the intro screens entirely!
                ScreenManager.RemoveScreen(this);

                foreach (GameScreen screen in screensToLoad)
                {
                    if (screen != null)
                    {
                        ScreenManager.AddScreen(screen, ControllingPlayer);
                    }
                }

                // Once the load has finished, we use ResetElapsedTime to tell the game's
                // timing mechanism that we have just finished a very long frame, and that
                // it should not try to catch up.
                ScreenManager.Game.ResetElapsedTime();
            }
        }


        /// <summary>
        /// Draws the loading screen.
        /// </summary>
        public override void Draw(GameTime gameTime)
        {
            // Draw the splash screen only if loading is slow
            if (loadingIsSlow)
            {
                spriteBatch.Begin();

                spriteBatch.Draw(splashScreen, viewportCenter, null, Color.White, 0f,
                                 new Vector2(splashScreen.Width, splashScreen.Height) / 2, 1f,
                                 SpriteEffects.None, 0);

                // Handle specifically drawing the shadow image layer on top
                spriteBatch.Draw(shadowLayer, shadowPos, Color.White);

                spriteBatch.End();
            }
        }

    }
}
