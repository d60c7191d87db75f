/*
 * Runs one play session on the shared preloaded level. The constructor records which award
 * thresholds a past run already passed, and LoadContent resets the level and starts the music for
 * the level type. Each frame, HandleInput feeds input to the level and handles pausing and the
 * death-and-restart cycle. Update handles the trial purchase prompt, the exit to the credits, the
 * pause fade and the finish-line fade. Draw renders the level, then the HUD, then award pop-ups on
 * the main level. DrawHud computes realPercent, so Update and HandleInput always use the value
 * from the previous draw.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using Microsoft.Xna.Framework.Input.Touch;

namespace Platformer
{
    /// <summary>
    /// This screen implements the actual game logic.
    /// </summary>
    internal class GameplayScreen : GameScreen
    {
        #region Fields

        /// <summary>
        /// Created in LoadContent if absent and unloaded in UnloadContent; no asset in this class
        /// is loaded through it, since the level and its graphics come from the Preload holders.
        /// </summary>
        private ContentManager content;

        /// <summary>
        /// Dimming amount from 0 to 1 for when another screen covers this one; Update moves it by
        /// 1/32 per update, so a full fade takes 32 updates.
        /// </summary>
        float pauseAlpha;

        const int numberOfLevels = 3;

        /// <summary>
        /// Set by HandleInput on any pause trigger and cleared on the next call without one; passed
        /// to the level's Update and Draw, and while true Update leaves the attempt text where it
        /// is.
        /// </summary>
        bool paused = false;

        /// <summary>
        /// Captured once, on the first active frame either player is at the finish: player one's X
        /// then, and the distance left to Level.Distance. Travelled over to-go becomes
        /// TransitionPosition, so the fade runs from 0 there to 1 at the end. For example, with a
        /// start of 9000 and a distance of 10000, X 9500 gives 500/1000 = 0.5.
        /// </summary>
        private float distanceStarted;
        private float distanceToGo;
        private float distanceTravelled;
        /// <summary>
        /// Layout of the horizontal progress bar, its tab and its percent label; DrawHud recomputes
        /// them only while player one is alive, so the last values stay on screen after a death.
        /// </summary>
        private Vector2 progressTabPos = new Vector2(0, 21);
        private Vector2 progressBackPos = new Vector2(0, 21);
        private Vector2 progressFontPos = new Vector2(0, 21);
        /// <summary>
        /// Source rectangle that crops the top progress bar to the filled width.
        /// </summary>
        private Rectangle r = new Rectangle(0, 0, 0, 0);

        /// <summary>
        /// Layout of the vertical energy bar, kept under the same rule as the horizontal bar: it is
        /// updated only while player one lives.
        /// </summary>
        private Vector2 progressTabPos2 = new Vector2(0, 21);
        private Vector2 progressBackPos2 = new Vector2(0, 21);
        private Vector2 progressFontPos2 = new Vector2(0, 21);
        private Rectangle r2 = new Rectangle(0, 0, 0, 0);

        private static readonly TimeSpan WarningTime = TimeSpan.FromSeconds(30);

        /// <summary>
        /// Counts HandleInput calls after the death animation has finished; the level restarts when
        /// the count passes 50, and each level load sets it back to 0.
        /// </summary>
        int counter = 0;
        /// <summary>
        /// Screen position of the attempt text; Update sets X from the camera on each unpaused
        /// frame, and DrawHud sets Y.
        /// </summary>
        Vector2 attemptPos;

        /// <summary>
        /// Player one's X as a percentage of Level.Distance, written by DrawHud; readers truncate
        /// it to int, so 99.9 counts as 99.
        /// </summary>
        float realPercent = new float();
        /// <summary>
        /// Energy value printed beside the vertical bar, or 100 outside the main level.
        /// </summary>
        float realPercent2 = new float();

        /// <summary>
        /// Awards earned in an earlier run, set only for the main level from the saved Furthest
        /// value; each one suppresses that award's pop-up.
        /// </summary>
        bool hasBronze, hasSilver, hasGold;
        /// <summary>
        /// Each is set when its pop-up's two-second fade ends, so that pop-up is not shown again
        /// for this screen instance, even across restarts.
        /// </summary>
        bool silverFired, goldFired, bronzeFired;
        /// <summary>
        /// Make the award sound play only on the first frame of each pop-up.
        /// </summary>
        bool bSoundPlayed, sSoundPlayed, gSoundPlayed;

        bool wasContinuePressed;

        /// <summary>
        /// Time left in the current award pop-up, shared by all three awards. Each award resets it
        /// to 2000 ms when done. If two thresholds are crossed together, both branches subtract
        /// from it in the same frame.
        /// </summary>
        TimeSpan countdown = TimeSpan.FromMilliseconds((2000));

        /// <summary>
        /// Opacity of the award badge: countdown divided by 2000 ms, so 500 ms left draws it at
        /// 0.25.
        /// </summary>
        private float alpha = 1f;

        /// <summary>
        /// Guards the one-time capture of the finish-fade values; nothing in this class sets it
        /// back to true.
        /// </summary>
        private bool justStarted = true;
        /// <summary>
        /// Set once the Marketplace is shown at the trial limit; after that, the trial block is
        /// skipped and losing window focus no longer pauses the game.
        /// </summary>
        private bool trialFired = false;
        /// <summary>
        /// Records that a sign-in prompt or the Marketplace has already been shown, so a later pass
        /// with no Live profile returns to the main menu instead of prompting again.
        /// </summary>
        private bool hasTriedSigningIn = false;

        /// <summary>
        /// Limits stat saving to once per death; each level load clears it.
        /// </summary>
        private bool hasAutoSaved = false;
        /// <summary>
        /// Latches once the death sprite reaches frame 56, so the restart count keeps going even if
        /// the frame index later falls.
        /// </summary>
        private bool finishedAnimation = false;

        private LevelTypes levelType;
        private bool isTraining;

        /// <summary>
        /// X position in level units where trial play on the main level ends; DrawHud also draws
        /// the trial beam here, shifted by the camera.
        /// </summary>
        private readonly int TRIAL_DISTANCE = 25000;

        #endregion

        #region Initialization

        /// <summary>
        /// Constructor.
        /// </summary>
        public GameplayScreen(bool isTraining, LevelTypes levelType, PlayerIndex p)
        {
            this.levelType = levelType;
            this.isTraining = isTraining;
            // Records this run's start time on the shared level holder.
            PreloadLevel.StartTime = DateTime.Now;
            trialFired = false;
            hasTriedSigningIn = false;
            hasAutoSaved = false;
            finishedAnimation = false;
            counter = 0;

            TransitionOnTime = TimeSpan.FromSeconds(1.5);
            TransitionOffTime = TimeSpan.FromSeconds(0.5);

            // Awards are tracked only on the main level. There, the saved furthest percentage
            // marks an award as earned: above 33 for bronze, above 66 for silver, and 100 or more
            // for gold. For example, Furthest 70 gives bronze and silver.
            if (levelType == LevelTypes.Main)
            {
                if (PublicStats.gameStats.Furthest> 33)
                {
                    hasBronze = true;
                }

                if (PublicStats.gameStats.Furthest > 66)
                {
                    hasSilver = true;
                }

                if (PublicStats.gameStats.Furthest >= 100)
                {
                    hasGold = true;
                }
            }
        }


        /// <summary>
        /// Load graphics content for the game.
        /// </summary>
        public override void LoadContent()
        {
            // LoadNextLevel works on PreloadLevel.Level and does not need this screen's content
            // manager, so it can run before that manager is created.
            LoadNextLevel(false);

            if (content == null)
                content = new ContentManager(ScreenManager.Game.Services, "Content");


            //Don't patrol the updates that occur when loading?
            ScreenManager.Game.ResetElapsedTime();

            // The attempt text starts at the right edge of the viewport until the first unpaused
            // Update moves it.
            attemptPos = new Vector2(ScreenManager.GraphicsDevice.Viewport.Width, 0);
        }

        /// <summary>
        /// Clears the per-life flags and the counter, reloads the shared level's tiles and restarts
        /// the background track for the level type.
        /// </summary>
        void LoadNextLevel(bool reload)
        {
            trialFired = false;
            hasTriedSigningIn = false;
            hasAutoSaved = false;
            finishedAnimation = false;

            counter = 0;

            if (!reload)
            {
                PreloadLevel.Level.ReloadTiles();
            }
            else
            {
                PreloadLevel.Level.ReloadTiles();
            }

                // Stopping first makes the state check pass, so the song restarts from its
                // beginning on every load, but only when sound is on.
                MediaPlayer.Stop();

                if (MediaPlayer.State == MediaState.Stopped && PublicStats.gameStats.Sound)
                {
                    // Each level type has its own song; any type not listed here throws.
                    switch (levelType)
                    {
                        case LevelTypes.Main:
                             MediaPlayer.Play(PreloadAudio.BackgroundSong);
                             break;

                        case LevelTypes.Basics:
                            MediaPlayer.Play(PreloadAudio.PortalSong);
                            break;

                        case LevelTypes.Switching:
                            MediaPlayer.Play(PreloadAudio.DimensionsSong);
                            break;

                        case LevelTypes.Speeding:
                            MediaPlayer.Play(PreloadAudio.SynchronicitySong);
                            break;

                        default:
                            throw new Exception("No such background muscic exists");

                    }
                }
            
        }

        /// <summary>
        /// Called after the death countdown; reloads the same level and restarts its music and
        /// per-life state.
        /// </summary>
        void ReloadCurrentLevel()
        {
            LoadNextLevel(true);
        }


        /// <summary>
        /// Unload graphics content used by the game.
        /// </summary>
        public override void UnloadContent()
        {
            content.Unload();
        }

        #endregion

        #region Update and Draw


        #region Trial Counting

        public override void Update(GameTime gameTime, bool otherScreenHasFocus,
                                                       bool coveredByOtherScreen)
        {
            // False is passed for coveredByOtherScreen so the base screen does not transition off
            // under the pause menu; the real flag still drives pauseAlpha below.
            base.Update(gameTime, otherScreenHasFocus, false);

            // If we are in trial mode and we reached the trial distance then we want there to be a purchase prompt
            if (levelType == LevelTypes.Main && Guide.IsTrialMode && PreloadLevel.Level.Player.Position.X >= TRIAL_DISTANCE && !trialFired)
            {
                // Nothing happens while the Guide is open, so each prompt is raised only after the
                // previous one has closed.
                if (!Guide.IsVisible)
                {
                    // A signed-in, non-guest Live profile is shown the Marketplace. Both flags are
                    // then set, so the check below leaves for the main menu in the same frame.
                    if (Gamer.SignedInGamers[PreLoadConfirm.p] != null)
                    {
                        if (Gamer.SignedInGamers[PreLoadConfirm.p].IsSignedInToLive && !Gamer.SignedInGamers[PreLoadConfirm.p].IsGuest)
                        {
                            trialFired = true;

                            hasTriedSigningIn = true;
                            Guide.ShowMarketplace(PreLoadConfirm.p);
                        }
                        else
                        {

                            // The first time through, a sign-in prompt is shown; if the player is
                            // still not on Live once the Guide closes, the next pass exits to the
                            // main menu.
                            if (hasTriedSigningIn)
                            {
                                ExitScreen();
                                LoadingScreen.Load(ScreenManager, false, PreLoadConfirm.p, new BackgroundScreen(),
                                                   new MainMenuScreen(false));
                            }
                            else
                            {
                                Guide.ShowSignIn(1, true);
                            }

                            hasTriedSigningIn = true;
                        }
                    }
                    else
                    {
                        // With no profile at all, the same two steps apply: first a sign-in
                        // prompt, then an exit to the main menu.
                        if (hasTriedSigningIn)
                        {
                            ExitScreen();
                            LoadingScreen.Load(ScreenManager, false, PreLoadConfirm.p, new BackgroundScreen(),
                                               new MainMenuScreen(false));
                        }
                        else
                        {
                            Guide.ShowSignIn(1, true);
                        }

                        hasTriedSigningIn = true;
                    }
                }

                if (trialFired && hasTriedSigningIn)
                {
                    ExitScreen();
                    LoadingScreen.Load(ScreenManager, false, PreLoadConfirm.p, new BackgroundScreen(),
                                       new MainMenuScreen( false));
                }
                // Music is stopped on every frame this block runs, including frames spent waiting
                // for the Guide.
                MediaPlayer.Stop();
            }

            // Losing window focus pauses the music and the game unless the trial Marketplace has
            // already been shown.
            if (!ScreenManager.Game.IsActive && !trialFired)
            {
                MediaPlayer.Pause();
                paused = true;
            }

            // Reaching the exit replaces this screen with the credits for this level type.
            if (PreloadLevel.Level.ReachedExit)
            {
                ExitScreen();
                LoadingScreen.Load(ScreenManager, false, PreLoadConfirm.p, new Screens.CreditScreen(levelType, PreLoadConfirm.p));
                MediaPlayer.Stop();
            }

            if (coveredByOtherScreen)
                pauseAlpha = Math.Min(pauseAlpha + 1f / 32, 1);
            else
                pauseAlpha = Math.Max(pauseAlpha - 1f / 32, 0);

            // The level only advances while this screen is active, and it is given the integer
            // percent from the previous draw.
            if (IsActive)
            {
                PreloadLevel.Level.Update(gameTime, ScreenManager.Game.Window.CurrentOrientation, (int) realPercent,
                                          paused);

                // Update the transition of nothing to the black fade instead
                if (PreloadLevel.Level.Player.IsAtFinish ||
                    PreloadLevel.Level.Player2.IsAtFinish)
                {
                    if (justStarted)
                    {
                        distanceStarted = PreloadLevel.Level.Player.Position.X;
                        distanceToGo = PreloadLevel.Level.Distance - PreloadLevel.Level.Player.Position.X;
                        justStarted = false;
                    }

                    distanceTravelled = PreloadLevel.Level.Player.Position.X - distanceStarted;

                    TransitionPosition = (distanceTravelled/distanceToGo);
                }
            }

            // On a death the text is moved to the right edge, but the unpaused branch below
            // overwrites it in the same frame, so this only holds while paused.
            if (!PreloadLevel.Level.Player.IsAlive || !PreloadLevel.Level.Player2.IsAlive)
            {
                attemptPos.X = ScreenManager.GraphicsDevice.Viewport.Width;
            }

            if (!paused)
            {
                // Places the text at the level's origin in screen space, so it scrolls off to the
                // left as the camera advances.
                attemptPos.X = (ScreenManager.GraphicsDevice.Viewport.Width / 2) - PreloadLevel.Level.CameraPosition;
            }
        }

        #endregion


        public override void HandleInput(InputState input)
        {
            if (input == null)
                throw new ArgumentNullException("input");

            // Look up inputs for the active player profile.
            int playerIndex = (int)ControllingPlayer.Value;

            // ControllingPlayer's index selects this player's keyboard and gamepad state from the
            // input snapshot.
            KeyboardState keyboardState = input.CurrentKeyboardStates[playerIndex];
            GamePadState gamePadState = input.CurrentGamePadStates[playerIndex];

            // Call the HandleInput method providing it what we need to know
            PreloadLevel.Level.HandleInput(keyboardState, gamePadState);

            // X or C on the keyboard, or X or B on the pad; the value is only stored in
            // wasContinuePressed once the exit is reached.
            bool continuePressed =
                keyboardState.IsKeyDown(Keys.X) ||
                keyboardState.IsKeyDown(Keys.C) ||
                gamePadState.IsButtonDown(Buttons.X) ||
                gamePadState.IsButtonDown(Buttons.B);

            // Check if we have the pause screen up
            bool gamePadDisconnected = !gamePadState.IsConnected &&
                                       input.GamePadWasConnected[playerIndex];

            // Pause triggers are the pause input, a pad that was connected and no longer is, lost
            // window focus before the trial prompt, or the shared selecting flag; each one pushes
            // a pause menu showing the current percent.
            if (input.IsPauseGame(ControllingPlayer) || gamePadDisconnected || (!ScreenManager.Game.IsActive && !trialFired) || PreLoadConfirm.isSelecting)
            {
                paused = true;
                MediaPlayer.Pause();
                ScreenManager.AddScreen(new PauseMenuScreen((int)realPercent, levelType), ControllingPlayer);

            }
            else
            {
                // With no trigger the game runs again; music resumes only if sound is on and no
                // death is pending, and a pending death stops it.
                paused = false;
                
                if (PublicStats.gameStats.Sound && !PreloadLevel.Level.PlayerDied && MediaPlayer.State == MediaState.Paused)
                {
                        MediaPlayer.Resume();
                }

                if (PreloadLevel.Level.PlayerDied && MediaPlayer.State == MediaState.Playing)
                {
                        MediaPlayer.Stop();
                }


                // Death restart: wait for the death animation to reach frame 56, save the stats
                // once, then count more than 50 further calls before starting a new life.
                if (!PreloadLevel.Level.Player.IsAlive)
                {
                    if (PreloadLevel.Level.Player.Sprite.FrameIndex >= 56 || finishedAnimation)
                    {
                        finishedAnimation = true;

                        // Stats are saved once per death, and only when a storage device was
                        // chosen. A save failure is logged and the game goes on.
                        if (!hasAutoSaved)
                        {
                            hasAutoSaved = true;
                            try
                            {
                                if (PreLoadConfirm.hasSaveDevice)
                                {
                                    PublicStats.gameStats.SaveStats();
                                }
                            }
                            catch (Exception ex)
                            {
                                System.Diagnostics.Debug.WriteLine(ex);
                            }
                        }

                        counter++;

                        if (counter > 50)
                        {
                            counter = 0;
                            // Resets the player's life; ReloadCurrentLevel then reloads the tiles,
                            // clears the per-life flags and counter, and restarts the music.
                            PreloadLevel.Level.StartNewLife();
                            ReloadCurrentLevel();
                        }
                    }
                }

                if (PreloadLevel.Level.ReachedExit)
                {
                    wasContinuePressed = continuePressed;
                }
            }
        }

        /// <summary>
        /// Draws the gameplay screen.
        /// </summary>
        public override void Draw(GameTime gameTime)
        {
            // Only the colour target is cleared; depth and stencil are left as they are.
            ScreenManager.GraphicsDevice.Clear(ClearOptions.Target, Color.CornflowerBlue, 0, 0);

            // Get a hold of the spritebatch
            SpriteBatch spriteBatch = ScreenManager.SpriteBatch;

            // The level is drawn first, with the HUD and awards on top and the black fade last
            // over everything.
            PreloadLevel.Level.Draw(gameTime, spriteBatch, paused);

            DrawHud(spriteBatch);

            // Draw only if on the main level
            if (levelType == LevelTypes.Main)
            {
                DrawAwards(spriteBatch, gameTime);
            }

            // Fades while a transition is under way or a screen covers this one. The lerp runs
            // from 1 - TransitionAlpha toward 1 by half of pauseAlpha, so a fully covered screen
            // is dimmed at least halfway: TransitionAlpha 1 with pauseAlpha 1 gives 0.5.
            if (TransitionPosition > 0 || pauseAlpha > 0)
            {
                float alpha = MathHelper.Lerp(1f - TransitionAlpha, 1f, pauseAlpha / 2);

                ScreenManager.FadeBackBufferToBlack(alpha);
            }
        }

        /// <summary>
        /// Shows each award the first time realPercent passes its threshold in a run where that
        /// award was not already earned. It plays the sound once, fades the badge over two seconds
        /// at a fixed position, then latches the award.
        /// </summary>
        private void DrawAwards(SpriteBatch spriteBatch, GameTime gameTime)
        {

            Vector2 rightPos = new Vector2(42, 21);

                // Start drawing
                spriteBatch.Begin();

                // For example, at 34% with no saved bronze, each frame subtracts the elapsed time;
                // with 1000 ms left, the badge is drawn at half opacity.
                if ((int)realPercent > 33 && !hasBronze && !bronzeFired)
                {
                    if (!bSoundPlayed)
                    {
                        PreloadAudio.AwardSound.Play();
                        bSoundPlayed = true;
                    }

                    countdown -= gameTime.ElapsedGameTime;

                    alpha = ((float)countdown.TotalMilliseconds / 2000);

                    spriteBatch.Draw(PreloadGraphics.Bronze, rightPos, (Color.White) * alpha);

                    if (countdown <= TimeSpan.Zero)
                    {
                        bronzeFired = true;
                        countdown = TimeSpan.FromMilliseconds(2000);
                    }
                }

                if ((int)realPercent > 66 && !hasSilver && !silverFired)
                {
                    if (!sSoundPlayed)
                    {
                        PreloadAudio.AwardSound.Play();
                        sSoundPlayed = true;
                    }

                    countdown -= gameTime.ElapsedGameTime;

                    alpha = ((float)countdown.TotalMilliseconds / 2000);

                    spriteBatch.Draw(PreloadGraphics.Silver, rightPos, (Color.White) * alpha);
                    if (countdown <= TimeSpan.Zero)
                    {
                        silverFired = true;
                        countdown = TimeSpan.FromMilliseconds(2000);
                    }
                }

                // Gold uses 100 or more, matching the constructor's Furthest >= 100 check.
                if ((int)realPercent >= 100 && !hasGold && !goldFired)
                {

                    if (!gSoundPlayed)
                    {
                        PreloadAudio.AwardSound.Play();
                        gSoundPlayed = true;
                    }

                    countdown -= gameTime.ElapsedGameTime;

                    alpha = ((float)countdown.TotalMilliseconds / 2000);

                    spriteBatch.Draw(PreloadGraphics.Gold, rightPos, (Color.White) * alpha);

                    if (countdown <= TimeSpan.Zero)
                    {
                        goldFired = true;
                        countdown = TimeSpan.FromMilliseconds(2000);
                    }
                }

                // End drawing
                spriteBatch.End();

        }

        /// <summary>
        /// Draws the progress bar, the attempt count, the vertical energy bar (or a grey bar with
        /// an infinity mark outside the main level) and, in trial mode, the trial beam; it also
        /// computes realPercent for the rest of the screen.
        /// </summary>
        private void DrawHud(SpriteBatch spriteBatch)
        {
            spriteBatch.Begin();
            
            string attemptString = "Attempt: " + PreloadLevel.Level.ConsDeaths;

            // The layout is centred on the title-safe area of the viewport.
            Rectangle titleSafeArea = ScreenManager.Game.GraphicsDevice.Viewport.TitleSafeArea;

            Vector2 center = new Vector2(titleSafeArea.X + titleSafeArea.Width / 2.0f,
                                         titleSafeArea.Y + titleSafeArea.Height / 2.0f);

            float levelDistance = PreloadLevel.Level.Distance;
            // Player X is truncated to a whole unit before dividing; X 4567.8 in a level of 10000
            // gives 0.4567, which shows as 45%.
            float playerX = (int)PreloadLevel.Level.Player.Position.X;
            float progressFraction = (playerX / levelDistance);
            float progressWidth = PreloadGraphics.ProgressTopBar.Width * progressFraction;

            // The cropped height grows with spent energy: energy 75 gives a quarter of the bar's
            // height.
            float progressWidth2 = PreloadGraphics.ProgressTopBar2.Height * ((100.0f - PreloadLevel.Level.Player.Energy) / 100.0f);

            // Layout only updates while player one lives, so the bars and the percent freeze at
            // the moment of death.
            if (PreloadLevel.Level.Player.IsAlive)
            {
                realPercent = progressFraction  * 100;
                // The tab is centred on the end of the filled part, and the percent label sits a
                // quarter of a tab width left of that point.
                progressTabPos = new Vector2((center.X - (PreloadGraphics.ProgressTopBar.Width / 2)) - (PreloadGraphics.ProgressTab.Width / 2) + progressWidth, 21);
                progressBackPos = new Vector2(center.X - (PreloadGraphics.ProgressBackBar.Width / 2), 56);
                attemptPos.Y = center.Y - 22;

                progressFontPos = new Vector2((center.X - (PreloadGraphics.ProgressTopBar.Width / 2)) - (PreloadGraphics.ProgressTab.Width / 4) + progressWidth, 21);
                

                r = new Rectangle(0, 0, (int)(progressWidth), PreloadGraphics.ProgressTopBar.Height);

                if (levelType == LevelTypes.Main)
                {
                    realPercent2 = PreloadLevel.Level.Player.Energy;
                    progressTabPos2 = new Vector2(82, center.Y - (PreloadGraphics.ProgressTopBar2.Height/2) - (PreloadGraphics.ProgressTab2.Height/2) + progressWidth2);
                    progressBackPos2 = new Vector2(56, center.Y - (PreloadGraphics.ProgressBackBar2.Height / 2));
                    progressFontPos2 = new Vector2(105, center.Y - (PreloadGraphics.ProgressTopBar2.Height / 2) - (PreloadGraphics.ProgressTab2.Height / 4) + progressWidth2 - 5);
                    r2 = new Rectangle(0, 0, PreloadGraphics.ProgressTopBar2.Width, (int)progressWidth2);
                }
                else
                {
                    // Outside the main level, energy is shown as full and unlimited, and r2 is not
                    // used.
                    realPercent2 = 100;
                    progressTabPos2 = new Vector2(82, center.Y - (PreloadGraphics.ProgressTopBar2.Height/2) - (PreloadGraphics.ProgressTab2.Height/2) + 2);
                    progressBackPos2 = new Vector2(56, center.Y - (PreloadGraphics.ProgressBackBar2.Height / 2));
                    progressFontPos2 = new Vector2(103, center.Y - (PreloadGraphics.ProgressTopBar2.Height / 2 + 4) - (PreloadGraphics.ProgressTab2.Height / 4) + 3);
                }
            }

            // Draw the progress bar and a tester tab

            spriteBatch.Draw(PreloadGraphics.ProgressTab, progressTabPos, Color.White);
            spriteBatch.Draw(PreloadGraphics.ProgressBackBar, progressBackPos, Color.White);
            // The top bar is drawn over the back bar through r, so only the progress part shows.
            spriteBatch.Draw(PreloadGraphics.ProgressTopBar, progressBackPos, r, Color.White);

            DrawShadowedString(PreloadGraphics.HudFont, (int)realPercent + "%", progressFontPos, Color.White, spriteBatch);

            DrawString(PreloadGraphics.HudFont2, attemptString, attemptPos, Color.White, spriteBatch);
            
            if (levelType == LevelTypes.Main)
            {
                // Draw the progress bar and a tester tab
                spriteBatch.Draw(PreloadGraphics.ProgressTab2, progressTabPos2, Color.White);
                spriteBatch.Draw(PreloadGraphics.ProgressBackBar2, progressBackPos2, Color.White);
                // r2 crops the top energy bar from its top edge down.
                spriteBatch.Draw(PreloadGraphics.ProgressTopBar2, progressBackPos2, r2, Color.White);
                DrawShadowedString(PreloadGraphics.HudFont, realPercent2 + "%", progressFontPos2, Color.White, spriteBatch);  
            }
            else
            {
               spriteBatch.Draw(PreloadGraphics.ProgressTab2, progressTabPos2, Color.White);
               spriteBatch.Draw(PreloadGraphics.ProgressBackBar2, progressBackPos2, Color.White);
               spriteBatch.Draw(PreloadGraphics.ProgressTopBar2Grey, progressBackPos2, Color.White);
               spriteBatch.Draw(PreloadGraphics.Infinity, progressFontPos2, Color.White);
            }

            if (Guide.IsTrialMode && levelType == LevelTypes.Main)
            {
                // Subtracting the camera position turns the trial distance into a screen X.
                Vector2 beamPos = new Vector2(TRIAL_DISTANCE - PreloadLevel.Level.CameraPosition, 0);

                spriteBatch.Draw(PreloadGraphics.TrialBeam, beamPos, Color.White);
            }

            spriteBatch.End();

        }

        /// <summary>
        /// Shadows a string in the same style as SpriteFont.DrawString, but with the shadow colour being black.
        /// </summary>
        private void DrawShadowedString(SpriteFont font, string value, Vector2 position, Color color, SpriteBatch spriteBatch)
        {
            // The shadow is drawn first, one pixel down and to the right, so the coloured text
            // lies on top of it.
            spriteBatch.DrawString(font, value, position + new Vector2(1f, 1f), Color.Black);
            spriteBatch.DrawString(font, value, position, color);
        }

        /// <summary>
        /// Draws a string slightly transparent in the same style as SpriteFont.DrawString.
        /// </summary>
        private void DrawString(SpriteFont font, string value, Vector2 position, Color color, SpriteBatch spriteBatch)
        {
            // Scaling the colour by 0.8 also scales its alpha, so the text comes out 80% opaque.
            spriteBatch.DrawString(font, value, position, color * 0.8f);
        }
        #endregion
    }
}
