// Stand-in for the Moon engine's gamepad.
namespace Moon.Framework.Platform.Input
{
	public interface IGamepad
	{
		float GetAxis(GamepadAxis axis);

		bool IsKeyPressed(GamepadKeys key);
	}
}
