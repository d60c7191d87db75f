// Stand-in for the Moon engine's mouse buttons.
namespace Moon.Framework.Platform.Input
{
	public enum MouseButton
	{
		Left,
		Right
	}
}
