namespace Zaldezo.Controls
{
	/// <summary>
	/// The buttons the GUI shows in a game mode.
	/// </summary>
	public enum GameModeButtons
	{
		None,
		ExitMode
	}
}
