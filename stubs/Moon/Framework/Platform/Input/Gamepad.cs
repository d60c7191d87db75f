// Stand-in for the Moon engine's gamepad: no device is read; it holds the pressed buttons and the
// axes that are set on it.
using System.Collections.Generic;

namespace Moon.Framework.Platform.Input
{
	public class Gamepad : IGamepad
	{
		public HashSet<GamepadKeys> Pressed { get; } = new HashSet<GamepadKeys>();

		public Dictionary<GamepadAxis, float> Axes { get; } = new Dictionary<GamepadAxis, float>();

		public float GetAxis(GamepadAxis axis)
		{
			return Axes.TryGetValue(axis, out var value) ? value : 0;
		}

		public bool IsKeyPressed(GamepadKeys key)
		{
			return Pressed.Contains(key);
		}
	}
}
