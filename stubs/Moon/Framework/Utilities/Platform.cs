// Stand-in for the Moon engine's target platform values.
namespace Moon.Framework.Utilities
{
	public enum Platform
	{
		Android
	}
}
