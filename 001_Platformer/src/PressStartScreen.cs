using Microsoft.Xna.Framework;

namespace Platformer
{
    /// <summary>
    /// Waits for any player to press start, then opens the main menu for that player.
    /// </summary>
    class PressStartScreen : MenuScreen
    {
        public PressStartScreen()
            : base("PressStart")
        {
            MenuEntry pressStart = new MenuEntry("PRESS START");

            pressStart.Selected += PressStartSelected;

            MenuEntries.Add(pressStart);
        }

        void PressStartSelected(object sender, PlayerIndexEventArgs e)
        {
            // The stats are loaded only by the first main menu.
            ScreenManager.AddScreen(new MainMenuScreen(PreLoadConfirm.initLoad), e.PlayerIndex);
            PreLoadConfirm.StartInitLoad();
            PreLoadConfirm.isOnPressA = false;

            ExitScreen();
        }

        /// <summary>
        /// There is nothing to go back to.
        /// </summary>
        protected override void OnCancel(PlayerIndex playerIndex)
        {
        }
    }
}
