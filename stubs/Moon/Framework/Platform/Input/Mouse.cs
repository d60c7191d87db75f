// Stand-in for the Moon engine's mouse: no device is read; it holds the pressed buttons and the
// position set on it.
using System.Collections.Generic;
using Moon.Framework.Mathematics;

namespace Moon.Framework.Platform.Input
{
	public class Mouse
	{
		public HashSet<MouseButton> Pressed { get; } = new HashSet<MouseButton>();

		public Vector Position { get; set; }

		public bool IsKeyPressed(MouseButton button)
		{
			return Pressed.Contains(button);
		}

		public Vector GetPosition()
		{
			return Position;
		}
	}
}
