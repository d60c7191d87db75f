/*
 * Shows a one-button dialog, and pressing the button opens the game's store page through the
 * platform's OpenUrl.
 */
using System.Threading.Tasks;

using Moon.Framework.Objects;

namespace WelveVo
{
	public class UpdateDialog
	{
		public async Task Execute(string title, string message, string buttonTitle)
		{
			var dialog = new Dialog();
			// The returned task completes when Dialog.Execute's task does, and OnClick is passed
			// in as the button action.
			await dialog.Execute(title, message, buttonTitle, OnClick);
		}

		public void OnClick()
		{
			MoonContext.Platform.OpenUrl("https://play.google.com/store/apps/details?id=com.example.game");
		}
	}
}
