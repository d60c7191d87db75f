// Stand-in for the Moon engine's native touch, as the platform hands it over: its phase and its
// window position.
using Moon.Framework.Mathematics;
using Moon.Framework.Objects;

namespace Moon.Framework.Platform.Input
{
	public class TouchArgs
	{
		public MotionType MotionType { get; set; }

		/// <summary>
		/// Window pixels.
		/// </summary>
		public Vector Position { get; set; }

		public float WindowWidth { get; set; } = 1280;

		public float WindowHeight { get; set; } = 720;

		/// <summary>
		/// The position as a share of the window, 0 to 1 on each axis.
		/// </summary>
		public Vector GetNormalizedPosition()
		{
			return new Vector(Position.x / WindowWidth, Position.y / WindowHeight);
		}
	}
}
