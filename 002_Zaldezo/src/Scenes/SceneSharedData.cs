using Zaldezo.Controls;

namespace Zaldezo.Scenes
{
	/// <summary>
	/// State the scene's behaviours share within a frame.
	/// </summary>
	public class SceneSharedData
	{
		/// <summary>
		/// False while a script holds the players.
		/// </summary>
		public bool PlayerControl { get; set; } = true;

		/// <summary>
		/// The figures of the pressure buttons held this frame.
		/// </summary>
		public ButtonsSymbolCode ActualCode { get; set; }

		public bool WasTap { get; set; }
	}
}
