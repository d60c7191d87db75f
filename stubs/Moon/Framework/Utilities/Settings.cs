// Stand-in for the Moon engine's settings: the values the game and the platform layer read and write.
namespace Moon.Framework.Utilities
{
	public class Settings
	{
		public static Settings Default { get; } = new Settings();

		public int MipmapsLevel { get; set; }
		public bool EarlyDepthPath { get; set; }
		public bool EnableFog { get; set; }
		public bool GenerateMipmaps { get; set; }
		public bool UsePostProcess { get; set; }
		public bool EnableRefraction { get; set; }
		public int BloomDownsample { get; set; }
		public float PostEffectsScale { get; set; }
		public bool MultiTouch { get; set; }
		public bool FiledLicense { get; set; }
		public string LastSelectedLocale { get; set; }
		public bool DevelopmentBuild { get; set; }
		public Platform Platform { get; set; }
		public PackageVersion PackageVersion { get; set; }
		public bool EarlyFragmentTestsShaderCode { get; set; }
		public bool NoBillingCache { get; set; }
		public bool DisplayPhysicalBodies { get; set; }
		public bool Debug { get; set; }
		public float OverrideBloomAlpha { get; set; }
		public float OverrideBloomThreshold { get; set; }
		public bool RenderStatistics { get; set; }
		public float MusicVolume { get; set; }
		public float SoundEffectVolume { get; set; }
		public float SoundVoiceVolume { get; set; }
		public bool UseGameService { get; set; }
		public bool IsPremium { get; set; }
		public string BackendApplicationProtocol { get; set; }
		public string BackendApplicationServer { get; set; }
		public string BackendApplicationName { get; set; }
		public string BackendApplicationKey { get; set; }
		public string[] BillingAvaliableProducts { get; set; }
		public bool BackendUseOneUser { get; set; }
		public string BackendVersion { get; set; }
		public Edition Edition { get; set; }
	}
}
