using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;


namespace Platformer
{
    class OptionsMenuScreen : MenuScreen
    {
 		MenuEntry soundMenuEntry;

		/// <summary>
		/// Copy of the sound setting, refreshed from the shared stats each time the screen is
		/// built.
		/// </summary>
		static bool sound;		

		public OptionsMenuScreen()
			: base("Options")
		{
			sound = PublicStats.gameStats.Sound;
			// Create our menu entries.
			soundMenuEntry = new MenuEntry(string.Empty);

			SetMenuEntryText();

			MenuEntry backMenuEntry = new MenuEntry("BACK");

            // Hook up menu event handlers.
            soundMenuEntry.Selected += SoundMenuEntrySelected;
            backMenuEntry.Selected += OnCancel;

			MenuEntries.Add(soundMenuEntry);
			MenuEntries.Add(backMenuEntry);
		}

		void SetMenuEntryText()
		{
			soundMenuEntry.Text = "SOUND: " + (sound ? "ON" : "OFF");
		}

		
		void SoundMenuEntrySelected(object sender, PlayerIndexEventArgs e)
		{
			// Flip the setting, store it back into the shared stats and pause or resume music so
			// the change takes effect at once.
			sound = !sound;
			PublicStats.gameStats.Sound = sound;
            if(!sound) {
                MediaPlayer.Pause();
            } else {
                MediaPlayer.Resume();
            }

			SetMenuEntryText();
		}

		//When the user cancels, this function
		//is called, which closes the screen (goes back to the main menu)
		protected override void OnCancel(PlayerIndex playerIndex)
		{
			base.OnCancel(playerIndex);

			ExitScreen();
		}
    }
}
