// Stand-in for the Moon engine's keyboard: no device is read; it holds the pressed keys set on it.
using System.Collections.Generic;

namespace Moon.Framework.Platform.Input
{
	public class Keyboard
	{
		public HashSet<KeyboardKeys> Pressed { get; } = new HashSet<KeyboardKeys>();

		public bool IsKeyPressed(KeyboardKeys key)
		{
			return Pressed.Contains(key);
		}
	}
}
