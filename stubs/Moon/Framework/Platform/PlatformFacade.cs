// Stand-in for the Moon engine's platform facade: input devices, game service, analytics and the
// backend; no device, service or server is reached, and what is handed in is kept.
using System;
using Moon.Framework.Objects.Models;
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

		public static PlatformFactory Factory { get; } = new PlatformFactory();

		public static Action<DataPackage> BackendInitializer { get; set; }

		public static object Backend { get; private set; }

		public static void InitBackend(object backendFactory)
		{
			Backend = backendFactory;
		}
	}
}
