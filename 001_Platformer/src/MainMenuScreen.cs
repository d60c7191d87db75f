/*
 * Builds the game's main menu. On the first load, it loads saved stats when a save device is
 * ready, then picks the award title that the progression screen shows. Five fixed entries start
 * the main level through the loading screen or open a submenu. A purchase entry is added only in
 * trial mode, and Draw removes it once trial mode ends. Draw also writes two columns of credits
 * over the base menu. LoadContent starts the looping background song, and cancelling returns to
 * the press-start screen.
 */
#region Using Statements
using System;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Media;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.GamerServices;
#endregion

namespace Platformer
{
    /// <summary>
    /// The main menu screen is the first thing displayed when the game starts up.
    /// </summary>
    class MainMenuScreen : MenuScreen
    {
        #region Fields

        ContentManager content;
        /// <summary>
        /// Award title text, looked up in the constructor and passed to the progression screen when
        /// that entry is chosen.
        /// </summary>
        String gTitle = "";
        AwardTitle awardTitles = new AwardTitle();
        private Song BackgroundSong;

        #endregion

        private string[] theStrings = new string[10];

        /// <summary>
        /// Keeps the constructor's initLoad argument.
        /// </summary>
        private bool firstLoad;
        private bool fired;


        /// <summary>
        /// Kept as a field so Draw can find this entry and remove it after trial mode ends.
        /// </summary>
        MenuEntry purchaseGame;

        #region Initialization

        /// <summary>
        /// Constructor fills in the menu contents.
        /// </summary>
        public MainMenuScreen(bool initLoad) : base("Main Menu")
        {
            firstLoad = initLoad;

            // Stats load only on the initial construction, and only when a save device exists and
            // reports ready. Any exception from loading is swallowed, so the menu still builds
            // using whatever stats are already in memory.
            if (initLoad && PreLoadConfirm.hasSaveDevice)
            {
                try
                {
                    if (Global.SaveDevice.IsReady)
                    {
                        PublicStats.gameStats.LoadStats();
                    }
                }
                catch (Exception)
                {
                }
            }

            // The award title must be decided before the lookup below, which uses the stats'
            // AwardTitle as the key into the title dictionary.
            PublicStats.gameStats.decideAwardTitle();

            gTitle = awardTitles.dictionary[PublicStats.gameStats.AwardTitle];

            MenuEntry startGame = new MenuEntry("START!");
            MenuEntry challengeGame = new MenuEntry("TRAINING");
            MenuEntry progressionMenu = new MenuEntry("PROGRESSION");
            MenuEntry optionsGame = new MenuEntry("OPTIONS");
            MenuEntry helpGame = new MenuEntry("INSTRUCTIONS");
            purchaseGame = new MenuEntry("PURCHASE FULL VERSION");

            // Hook up menu event handlers.

            startGame.Selected += PlayGameMenuEntrySelected;
            challengeGame.Selected += ChallengesMenuEntrySelected;
            progressionMenu.Selected += ProgressionMenuEntrySelected;
            optionsGame.Selected += OptionsMenuEntrySelected;
            helpGame.Selected += HelpMenuEntrySelected;
        
            // Add entries to the menu.
            MenuEntries.Add(startGame);
            MenuEntries.Add(challengeGame);
            MenuEntries.Add(progressionMenu);
            MenuEntries.Add(optionsGame);
            MenuEntries.Add(helpGame);
            // The purchase entry goes last and gets its handler only while the game is in trial
            // mode.
            if (Guide.IsTrialMode)
            {
                purchaseGame.Selected += PurchaseGameSelected;
                MenuEntries.Add(purchaseGame);
            }
            
            theStrings[0] = "PROGRAMMING & GAME DESIGN BY";
            
            // Building the main menu always clears the shared selecting flag.
            PreLoadConfirm.isSelecting = false;

            
        }
        
        public override void Draw(GameTime gameTime)
        {
            base.Draw(gameTime);
            // Checked every frame after the base draw. Once trial mode ends, the purchase entry is
            // removed and ResetMenu puts the selection back on index 0. Example: with six entries
            // and purchase selected at index 5, the list shrinks to five, so index 5 would no
            // longer exist.
            if (!Guide.IsTrialMode && MenuEntries.Contains(purchaseGame))
            {
                MenuEntries.Remove(purchaseGame);
                ResetMenu();
            }

            SpriteBatch spriteBatch = ScreenManager.SpriteBatch;
            SpriteFont font = ScreenManager.Font2;

            Vector2 position;
            Vector2 origin;
            Color bigColor;
            Color smallColor;
            
            // Each name line is pulled 15 pixels closer to the heading above it, so a heading and
            // its names sit tighter than the gap between pairs.
            float heightOffset = 15f;

            

            spriteBatch.Begin();

            Viewport v = ScreenManager.GraphicsDevice.Viewport;

            // The left credits column is centred on a quarter of the viewport width, 80 pixels
            // from the top. For a 1280-wide viewport that is X = 320.
            position = new Vector2(v.Width / 4, 80f);
            // With this origin, the position's Y marks the vertical middle of a full-size line.
            origin = new Vector2(0, font.LineSpacing / 2);
            bigColor = new Color(14, 213, 253) * TransitionAlpha;
            smallColor = Color.White * TransitionAlpha;

            float smFont = .5f;

            // Text is drawn at half scale, so its drawn half-width is the measured width divided
            // by 2 and then multiplied by 0.5. Subtracting that moves X to the left edge so the
            // text is centred on the column, and adding it back restores the column centre.
            // Example: a 200-pixel string shifts left by 50.
            position.X -= font.MeasureString("PROGRAMMING BY").X / 2f * smFont;
            spriteBatch.DrawString(font, "PROGRAMMING BY", position, bigColor, 0, origin, 0.5f, SpriteEffects.None, 0);
            position.X += font.MeasureString("PROGRAMMING BY").X / 2f * smFont;

            // Moves down one full line spacing, less the 15-pixel offset, to the name under this
            // heading.
            position.Y += GetHeight(this) - heightOffset;
            position.X -= font.MeasureString("JORDAN BLAKE").X / 2f * smFont;
            spriteBatch.DrawString(font, "JORDAN BLAKE", position, smallColor, 0, origin, 0.5f, SpriteEffects.None, 0);
            position.X += font.MeasureString("JORDAN BLAKE").X / 2f * smFont;

            position.Y += GetHeight(this);

            position.X -= font.MeasureString("ART & GAME DESIGN BY").X / 2f * smFont;
            spriteBatch.DrawString(font, "ART & GAME DESIGN BY", position, bigColor, 0, origin, 0.5f, SpriteEffects.None, 0);
            position.X += font.MeasureString("ART & GAME DESIGN BY").X / 2f * smFont;

            position.Y += GetHeight(this) - heightOffset;
            position.X -= font.MeasureString("SAM BLAKE & JORDAN BLAKE").X / 2f * smFont;
            spriteBatch.DrawString(font, "SAM BLAKE & JORDAN BLAKE", position, smallColor, 0, origin, 0.5f, SpriteEffects.None, 0);
            // next line
            position.Y += GetHeight(this);

            // Position is reset here, so the right column is centred at three quarters of the
            // viewport width and starts at the same 80-pixel top as the left one.
            position = new Vector2(ScreenManager.GraphicsDevice.Viewport.Width * 0.75f, 80f);

            position.X -= font.MeasureString("TILE ART DESIGN BY").X / 2f * smFont;
            spriteBatch.DrawString(font, "TILE ART DESIGN BY", position, bigColor, 0, origin, 0.5f, SpriteEffects.None, 0);
            position.X += font.MeasureString("TILE ART DESIGN BY").X / 2f * smFont;
            position.Y += GetHeight(this) - heightOffset;

            position.X -= font.MeasureString("PIXELSMITH").X / 2f * smFont;
            spriteBatch.DrawString(font, "PIXELSMITH", position, smallColor, 0, origin, 0.5f, SpriteEffects.None, 0);
            position.X += font.MeasureString("PIXELSMITH").X / 2f * smFont;
            // next line
            position.Y += GetHeight(this);

            position.X -= font.MeasureString("MUSIC BY").X / 2f * smFont;
            spriteBatch.DrawString(font, "MUSIC BY", position, bigColor, 0, origin, 0.5f, SpriteEffects.None, 0);
            position.X += font.MeasureString("MUSIC BY").X / 2f * smFont;
            position.Y += GetHeight(this) - heightOffset;

            position.X -= font.MeasureString("TUNEWRIGHT & SOUNDFOX").X / 2f * smFont;
            spriteBatch.DrawString(font, "TUNEWRIGHT & SOUNDFOX", position, smallColor, 0, origin, 0.5f, SpriteEffects.None, 0);
            // next line
            position.Y += GetHeight(this);

            spriteBatch.End();
        }

        #endregion

        #region Handle Input

        /// <summary>
        /// Event handler for when the Play Game menu entry is selected.
        /// </summary>
        void PlayGameMenuEntrySelected(object sender, PlayerIndexEventArgs e)
        {
            // The main level is prepared before the loading screen appears. Level variables are
            // reset, then tiles load through this screen's content manager, which LoadContent
            // creates. Then the level loads, and a main-level GameplayScreen for the stored player
            // index is handed to LoadingScreen.Load.
            PreloadLevel.ResetLevelVariables();
            PreloadLevel.LoadTiles(content, LevelTypes.Main);
            PreloadLevel.LoadLevel(ScreenManager.Game.Services, LevelTypes.Main);
            LoadingScreen.Load(ScreenManager, true, e.PlayerIndex, new GameplayScreen(false, LevelTypes.Main, PreLoadConfirm.p));
        }

        void ChallengesMenuEntrySelected(object sender, PlayerIndexEventArgs e)
        {
            ScreenManager.AddScreen(new ChallengesMenuScreen(), e.PlayerIndex);
        }

        /// <summary>
        /// Event handler for when the Progression menu entry is selected.
        /// </summary>
        void ProgressionMenuEntrySelected(object sender, PlayerIndexEventArgs e)
        {
            // Passes the award title worked out in the constructor.
            ScreenManager.AddScreen(new ProgressionMenuScreen(gTitle), e.PlayerIndex);
        }

        void OptionsMenuEntrySelected(object sender, PlayerIndexEventArgs e)
        {
            ScreenManager.AddScreen(new OptionsMenuScreen(), e.PlayerIndex);
        }

        void HelpMenuEntrySelected(object sender, PlayerIndexEventArgs e)
        {
            ScreenManager.AddScreen(new HelpMenuScreen(), e.PlayerIndex);
        }

        void PurchaseGameSelected(object sender, PlayerIndexEventArgs e)
        {
            // The marketplace opens only when the Guide isn't already showing and the stored
            // player is signed in to Live and isn't a guest. A missing player, a local profile or
            // a guest instead opens the sign-in guide with one pane and online profiles only.
            if (!Guide.IsVisible)
            {
                if (Gamer.SignedInGamers[PreLoadConfirm.p] != null)
                {
                    if (Gamer.SignedInGamers[PreLoadConfirm.p].IsSignedInToLive && !Gamer.SignedInGamers[PreLoadConfirm.p].IsGuest)
                    {
                        Guide.ShowMarketplace(PreLoadConfirm.p);
                    }
                    else
                    {
                        Guide.ShowSignIn(1, true);
                    }
                }
                else
                {
                    Guide.ShowSignIn(1,true);
                }
            }
        }

        /// <summary>
        /// When the user cancels the main menu, go back to the press start screen.
        /// </summary>
        protected override void OnCancel(PlayerIndex playerIndex)
        {
            // The base handler clears the selecting flag and exits. This override then sets the
            // press-start flag and pushes a PressStartScreen with no controlling player, so input
            // from any player is accepted there.
            base.OnCancel(playerIndex);

            PreLoadConfirm.isOnPressA = true;
            ScreenManager.AddScreen(new PressStartScreen(), null);
            
            ExitScreen();
        }


        /// <summary>
        /// Event handler for when the user selects ok on the "are you sure
        /// you want to exit" message box.
        /// </summary>
        void ConfirmExitMessageBoxAccepted(object sender, PlayerIndexEventArgs e)
        {
            ScreenManager.Game.Exit();
        }


        #endregion

        #region Sizing

        protected override void UpdateMenuEntryLocations()
        {
            base.UpdateMenuEntryLocations();
        }

        /// <summary>
        /// Tells us how wide this entry is with this specific font
        /// (width of specified text)
        /// </summary>
        int GetWidth(MenuScreen screen, string text)
        {
            return (int)screen.ScreenManager.Font2.MeasureString(text).X;
        }

        /// <summary>
        /// Tells us how tall the font is (same for every entry)
        /// </summary>
        int GetHeight(MenuScreen screen)
        {
            // Returns the full-scale line spacing of Font2. The credits are drawn at half scale,
            // so each step down leaves more space than the text itself needs.
            return screen.ScreenManager.Font2.LineSpacing;
        }
        #endregion


        public override void LoadContent()
        {
            base.LoadContent();

            if (content == null)
                content = new ContentManager(ScreenManager.Game.Services, "Content");

            // Playback starts only when the media player is stopped, so a song already playing
            // carries on when the menu reloads. Repeat is turned on even with sound off. Any media
            // player exception is swallowed, which leaves the menu silent.
            BackgroundSong = content.Load<Song>("Sounds/Starlight");

            try
            {
                if (MediaPlayer.State == MediaState.Stopped)
                {
                    MediaPlayer.IsRepeating = true;

                    if (PublicStats.gameStats.Sound)
                    {
                        MediaPlayer.Play(BackgroundSong);
                    }
                }
            }
            catch
            {
            }
        

        }


        public override void Update(GameTime gameTime, bool otherScreenHasFocus, bool coveredByOtherScreen)
        {
            base.Update(gameTime, otherScreenHasFocus, coveredByOtherScreen);
        }
    }
}
