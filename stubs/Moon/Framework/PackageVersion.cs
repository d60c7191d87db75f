// Stand-in for the Moon engine's content package versions.
namespace Moon.Framework
{
	public enum PackageVersion
	{
		HighResolution
	}
}
