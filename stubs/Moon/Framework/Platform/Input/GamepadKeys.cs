// Stand-in for the Moon engine's gamepad buttons; Left/Up/Right/Down are the D-pad's other names.
namespace Moon.Framework.Platform.Input
{
	public enum GamepadKeys
	{
		A,
		B,
		X,
		F,
		G,
		L,
		R,
		LBumber,
		RBumber,
		LTrigger,
		RTrigger,
		DPadLeft,
		DPadUp,
		DPadRight,
		DPadDown,
		Left = DPadLeft,
		Up = DPadUp,
		Right = DPadRight,
		Down = DPadDown
	}
}
