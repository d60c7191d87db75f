// Stand-in for the Moon engine's gamepad input: the keys held down.
using System.Collections.Generic;
using Android.Views;

namespace Moon.Framework.Platform
{
	public class GamepadViewListener
	{
		private readonly HashSet<Keycode> _pressed = new HashSet<Keycode>();

		public static GamepadViewListener Instance { get; } = new GamepadViewListener();

		/// <summary>
		/// The stand-in reads no gamepad sticks, so motion events stay unhandled.
		/// </summary>
		public bool OnGenericMotionEvent(MotionEvent e)
		{
			return false;
		}

		public bool OnKeyDown(Keycode keyCode, KeyEvent e)
		{
			return _pressed.Add(keyCode);
		}

		public bool OnKeyUp(Keycode keyCode, KeyEvent e)
		{
			return _pressed.Remove(keyCode);
		}
	}
}
