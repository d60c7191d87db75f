// Stand-in for the Moon engine's platform facade: the platform services the game reaches through it.
using System;
using Moon.Framework.Platform.Ads;
using Moon.Framework.Platform.Analytics;

namespace Moon.Framework.Platform
{
	public static class PlatformFacade
	{
		private static PlatformFactory _factory;

		public static IGameAnalytics GameAnalytics { get; set; }

		public static IAnalytics Analytics { get; set; }

		public static IRewardedAd RewardedAd { get; set; }

		public static Action<string> DisplayNativeBuildInAd { get; set; }

		/// <summary>
		/// True once the platform layer has been set up with Init.
		/// </summary>
		public static bool Avaliable => _factory != null;

		public static void Init(PlatformFactory factory)
		{
			_factory = factory;
		}
	}
}
