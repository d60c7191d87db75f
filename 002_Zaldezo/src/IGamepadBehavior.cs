/*
 * The on-screen gamepad: its enabled flag, direction, visibility and drawing layer.
 */
using Moon.Framework.Mathematics;

namespace Zaldezo
{
	public interface IGamepadBehavior
	{
		bool Enabled { get; set; }

		Vector Direction { get; }

		void Display();

		void Hide();

		void MoveToBackground();

		void MoveToForeground();
	}
}
