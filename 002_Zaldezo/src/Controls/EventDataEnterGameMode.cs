namespace Zaldezo.Controls
{
	/// <summary>
	/// Raised when the hero takes up or puts down a device, with the buttons the GUI shows.
	/// </summary>
	public class EventDataEnterGameMode
	{
		public GameModeButtons Buttons { get; set; }
	}
}
