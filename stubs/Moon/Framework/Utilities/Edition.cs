// Stand-in for the Moon engine's editions (the platform a build targets).
namespace Moon.Framework.Utilities
{
	public enum Edition
	{
		Desktop,
		Android
	}
}
