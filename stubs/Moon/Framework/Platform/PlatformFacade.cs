// Stand-in for the Moon engine's platform facade: the platform services the game reaches through it,
// and the input devices and game service (no device or service is reached; what is handed in is kept).
using System;
using Moon.Framework.Platform.Ads;
using Moon.Framework.Platform.Analytics;
using Moon.Framework.Platform.Input;

namespace Moon.Framework.Platform
{
	public static class PlatformFacade
	{
		private static PlatformFactory _factory;

		public static IGameAnalytics GameAnalytics { get; set; }

		public static IAnalytics Analytics { get; set; }

		public static IRewardedAd RewardedAd { get; set; }

		public static Action<string> DisplayNativeBuildInAd { get; set; }

		public static TouchScreen TouchScreen { get; set; }

		public static Mouse Mouse { get; set; }

		public static Keyboard Keyboard { get; set; }

		public static Gamepad Gamepad { get; set; }

		public static Hands Hands { get; set; }

		public static PlatformEvents.NativeTouchEvents NativeTouchEvents { get; } = new PlatformEvents.NativeTouchEvents();

		public static GameService GameService { get; } = new GameService();

		/// <summary>
		/// True once the platform layer has been set up with Init.
		/// </summary>
		public static bool Avaliable => _factory != null;

		public static void Init(PlatformFactory factory)
		{
			_factory = factory;
		}

		public static PlatformFactory Factory => _factory;

		/// <summary>
		/// Set by a game; the platform calls it to make the backend, with the package or null.
		/// </summary>
		public static Action<Objects.Models.DataPackage> BackendInitializer { get; set; }

		/// <summary>
		/// The backend the game made last.
		/// </summary>
		public static Backend.BackendFactory Backend { get; private set; }

		public static void InitBackend(Backend.BackendFactory factory)
		{
			Backend = factory;
		}
	}
}
