using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace Platformer
{
    class PauseMenuScreen : MenuScreen
    {
        int percent;
        LevelTypes levelType;

        public PauseMenuScreen(int realPercent, LevelTypes levelType)
            : base("Paused")
        {
            this.percent = realPercent;
            this.levelType = levelType;

            // Create our menu entries.
            MenuEntry resumeGameMenuEntry = new MenuEntry("Resume Game");
            MenuEntry quitGameMenuEntry = new MenuEntry("Quit & Save");

            // Hook up menu event handlers.
            resumeGameMenuEntry.Selected += OnCancel;
            quitGameMenuEntry.Selected += QuitGameMenuEntrySelected;

            // Add entries to the menu.
            MenuEntries.Add(resumeGameMenuEntry);
            MenuEntries.Add(quitGameMenuEntry);

            // Clears the shared selecting flag each time the pause menu is opened.
            PreLoadConfirm.isSelecting = false;
        }

        /// <summary>
        /// This is the entry point to actually quitting the game. It can also
        /// be called by other methods, to trigger a quit without the user
        /// actually selecting anything. 
        /// </summary>
        void QuitGameMenuEntrySelected(object sender, PlayerIndexEventArgs e)
        {
            const string message = "Quit & Save?";
            
            MessageBoxScreen confirmQuitMessageBox = new MessageBoxScreen(message);

            confirmQuitMessageBox.Accepted += ConfirmQuitMessageBoxAccepted;

            ScreenManager.AddScreen(confirmQuitMessageBox, ControllingPlayer);
        }

        private void ConfirmQuitMessageBoxAccepted(object sender, PlayerIndexEventArgs e)
        {
            // Only the Main level records the furthest percent reached, passed in when the menu was
            // opened.
            if (levelType == LevelTypes.Main)
            {
                PublicStats.gameStats.updateFurthest(percent);
            }

            // Elapsed time is updated before saving so the stored total includes this session.
            PublicStats.gameStats.setElapsed();

            try
            {
                // Stats are saved only when a storage device was chosen; otherwise quitting keeps
                // them in memory only.
                if (PreLoadConfirm.hasSaveDevice)
                {
                    PublicStats.gameStats.SaveStats();
                }
            }
            catch (Exception ex)
            {
                //this error occurs when a level is quit emidiatly
                System.Diagnostics.Debug.WriteLine(ex);
            }

            // Goes back to the main menu through the loading screen, then stops music.
            LoadingScreen.Load(ScreenManager, false, PreLoadConfirm.p,
                               new BackgroundScreen(),
                               new MainMenuScreen(false));

            MediaPlayer.Stop();
        }
    }
}
