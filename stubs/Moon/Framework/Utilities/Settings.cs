// Stand-in for the Moon engine's settings: the edition this build is.
namespace Moon.Framework.Utilities
{
	public class Settings
	{
		public static Settings Default { get; } = new Settings();

		public Edition Edition { get; set; } = Edition.Desktop;
	}
}
