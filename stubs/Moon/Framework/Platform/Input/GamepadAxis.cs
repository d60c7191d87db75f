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
		LeftThumbstickY = LeftY,
		RightThumbstickX = RightX,
		RightThumbstickY = RightY,
		RightThumbX = RightX,
		RightThumbY = RightY
	}
}
