// Stand-in for the Moon engine's gamepad axes; the files name the same axis in several ways, so
// those names share one value.
namespace Moon.Framework.Platform.Input
{
	public enum GamepadAxis
	{
		LeftX,
		LeftY,
		RightX,
		RightY,
		X = LeftX,
		Y = LeftY,
		LeftThumbstickX = LeftX,
		RightThumbstickX = RightX,
		RightThumbX = RightX,
		RightThumbY = RightY
	}
}
