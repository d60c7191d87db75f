// Stand-in for the Moon engine's context: the running platform (never the editor here) and the
// graphics manager.
namespace Moon.Framework.Platform
{
	public class MoonContext
	{
		public static MoonContext Instance { get; } = new MoonContext();

		public static PlatformInfo Platform { get; } = new PlatformInfo();

		public GraphicsManager GraphicsManager { get; } = new GraphicsManager();

		public class PlatformInfo
		{
			public bool IsEditor { get; set; }
		}
	}
}
