using Moon.Framework.Objects.Models.Abstracts;

namespace Zaldezo.Scenes
{
	/// <summary>
	/// The on-screen buttons that switch the player and leave or act in a game mode: the GUI
	/// scene's objects of those names, which the GUI tutorial, pointing at them, finds as the level loads.
	/// </summary>
	public class SceneSwap
	{
		public VisualObject WolfButton { get; set; }

		public VisualObject ZaldezoButton { get; set; }

		public VisualObject ExitButton { get; set; }

		public VisualObject ActionButton { get; set; }
	}
}
