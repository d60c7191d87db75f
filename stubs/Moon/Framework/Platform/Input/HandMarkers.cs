// Stand-in for the Moon engine's tracked hand points.
namespace Moon.Framework.Platform.Input
{
	public enum HandMarkers
	{
		Markpoint0,
		Markpoint1,
		Markpoint2
	}
}
