// Stand-in for the Moon engine's input devices (gamepad, keyboard, mouse): no device is read; they
// hold the pressed keys, axes and position that are set on them.
using System.Collections.Generic;
using Moon.Framework.Mathematics;

namespace Moon.Framework.Platform.Input
{
	public class InputDevice<TKey> : IGamepad
	{
		public HashSet<TKey> Pressed { get; } = new HashSet<TKey>();

		public Dictionary<GamepadAxis, float> Axes { get; } = new Dictionary<GamepadAxis, float>();

		public Vector Position { get; set; }

		public bool IsKeyPressed(TKey key)
		{
			return Pressed.Contains(key);
		}

		public Vector GetPosition()
		{
			return Position;
		}

		public float GetAxis(GamepadAxis axis)
		{
			return Axes.TryGetValue(axis, out var value) ? value : 0;
		}

		bool IGamepad.IsKeyPressed(GamepadKeys key)
		{
			return Pressed.Contains((TKey)(object)key);
		}
	}
}
