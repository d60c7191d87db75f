// Stand-in for the Moon engine's context: the platform, the scene manager and the graphics manager
// of the running game.
using Moon.Framework.Platform;

namespace Moon.Framework.Objects
{
	public class MoonContext
	{
		public static PlatformImplementation Platform { get; set; }

		public SceneManager SceneManager { get; } = new SceneManager();

		public GraphicsManager GraphicsManager { get; } = new GraphicsManager();
	}
}
