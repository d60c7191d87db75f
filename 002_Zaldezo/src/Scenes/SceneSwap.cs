using Moon.Framework.Objects.Models.Abstracts;

namespace Zaldezo.Scenes
{
	/// <summary>
	/// The on-screen buttons that switch the player and leave or act in a game mode.
	/// </summary>
	public class SceneSwap
	{
		public VisualObject WolfButton { get; set; }

		public VisualObject ZaldezoButton { get; set; }

		public VisualObject ExitButton { get; set; }

		public VisualObject ActionButton { get; set; }
	}
}
