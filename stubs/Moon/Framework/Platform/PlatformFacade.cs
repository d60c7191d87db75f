// Stand-in for the Moon engine's platform facade: input devices, game service and analytics; no
// device or service is reached, and what is handed in is kept.
using Moon.Framework.Platform.Input;

namespace Moon.Framework.Platform
{
	public static class PlatformFacade
	{
		public static TouchScreen TouchScreen { get; set; }

		public static Mouse Mouse { get; set; }

		public static Keyboard Keyboard { get; set; }

		public static Gamepad Gamepad { get; set; }

		public static Hands Hands { get; set; }

		public static GameService GameService { get; } = new GameService();

		public static Analytics Analytics { get; } = new Analytics();
	}
}
