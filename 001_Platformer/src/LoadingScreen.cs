using System;

namespace Platformer {
#region Using Statements
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

#endregion
/// <summary>
/// The loading screen coordinates transitions between the menu system and the
/// game itself. Normally one screen will transition off at the same time as
/// the next screen is transitioning on, but for larger transitions that can
/// take a longer time to load their data, we want the menu system to be entirely
/// gone before we start loading the game. This is done as follows:
/// 
/// - Tell all the existing screens to transition off.
/// - Activate a loading screen, which will transition on at the same time.
/// - The loading screen watches the state of the previous screens.
/// - When it sees they have finished transitioning off, it activates the real
///   next screen, which may take a long time to load its data.
/// </summary>
internal class LoadingScreen : GameScreen {
#region Fields

    /// <summary>
    /// Set only when a slow load is requested; it decides whether the Draw method does its text
    /// layout work at all.
    /// </summary>
    private bool loadingIsSlow;
    /// <summary>
    /// Raised in Draw, not Update, so at least one frame has been drawn without the old screens
    /// before the real load starts.
    /// </summary>
    private bool otherScreensAreGone;

    private GameScreen[] screensToLoad;

#endregion

#region Initialization

    /// <summary>
    /// The constructor is private: loading screens should be activated via
    /// the static Load method instead.
    /// </summary>
    private LoadingScreen(ScreenManager screenManager, bool loadingIsSlow,
                          GameScreen[] screensToLoad) {
        this.loadingIsSlow = loadingIsSlow;
        this.screensToLoad = screensToLoad;
        TransitionOnTime = TimeSpan.FromSeconds(0.5);
    }


    /// <summary>
    /// Activates the loading screen.
    /// </summary>
    public static void Load(ScreenManager screenManager, bool loadingIsSlow,
                            PlayerIndex? controllingPlayer,
                            params GameScreen[] screensToLoad) {

        // Tell all the current screens to transition off.
        foreach (GameScreen screen in screenManager.GetScreens())
            screen.ExitScreen();

        // Create and activate the loading screen.
        LoadingScreen loadingScreen = new LoadingScreen(screenManager,
                                                        loadingIsSlow,
                                                        screensToLoad);

        // Added after the exit calls, so the old screens fade off while this one fades on over the
        // 0.5 second TransitionOnTime.
        screenManager.AddScreen(loadingScreen, controllingPlayer);
        
    }


#endregion

#region Update and Draw

    /// <summary>
    /// Updates the loading screen.
    /// </summary>
    
       public override void Update(GameTime gameTime, bool otherScreenHasFocus, bool coveredByOtherScreen)
    {
        base.Update(gameTime, otherScreenHasFocus, coveredByOtherScreen);

        // If all the previous screens have finished transitioning
        // off, it is time to actually perform the load.
        if (otherScreensAreGone)
        {
            // The loading screen removes itself before adding the targets, so from then on the
            // manager holds only the new screens.
            ScreenManager.RemoveScreen(this);

            // Screens are added in the order given to Load; null entries are skipped, so an empty
            // or all-null list just leaves no screen.
            foreach (GameScreen screen in screensToLoad)
            {
                if (screen != null)
                {
                    // The new screens inherit the player index that was passed to Load, so input
                    // ownership carries over.
                    ScreenManager.AddScreen(screen, ControllingPlayer);
                }
            }

            // Once the load has finished, we use ResetElapsedTime to tell
            // the  game timing mechanism that we have just finished a very
            // long frame, and that it should not try to catch up.
            ScreenManager.Game.ResetElapsedTime();




        }
        
    }

    

    /// <summary>
    /// Draws the loading screen.
    /// </summary>
    public override void Draw(GameTime gameTime) {
        // If we are the only active screen, that means all the previous screens
        // must have finished transitioning off. We check for this in the Draw
        // method, rather than in Update, because it isn't enough just for the
        // screens to be gone: in order for the transition to look good we must
        // have actually drawn a frame without them before we perform the load.
        
            if ((ScreenState == ScreenState.Active) &&
                (ScreenManager.GetScreens().Length == 1)) {
                // The count of 1 is the loading screen itself; the flag is never cleared because
                // the screen removes itself on the next Update.
                otherScreensAreGone = true;
            }
            
                if (loadingIsSlow) {
                SpriteBatch spriteBatch = ScreenManager.SpriteBatch;
                SpriteFont font = ScreenManager.Font2;
                Viewport viewport = ScreenManager.GraphicsDevice.Viewport;
                Vector2 viewportSize = new Vector2(viewport.Width, viewport.Height);
                // These measurements centre the text on the viewport, e.g. a 1280x720 viewport and
                // 200x40 text give position (540,340).
                Vector2 textSize = font.MeasureString("LOADING...");


                Vector2 textPosition = (viewportSize - textSize) / 2;

                // Scaling by TransitionAlpha fades the text in step with the screen's transition.
                Color color = Color.White * TransitionAlpha;

                spriteBatch.Begin();
                spriteBatch.DrawString(font, "LOADING...", textPosition, color);
                spriteBatch.End();

            }
                }

#endregion

    }
}
