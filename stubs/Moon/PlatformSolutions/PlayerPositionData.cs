// Stand-in for the Moon engine's recorded player sample: time, position and velocity.
using Moon.Framework.Mathematics;

namespace Moon.PlatformSolutions
{
	public class PlayerPositionData
	{
		public float Time { get; set; }

		public Vector Position { get; set; }

		public Vector Velocity { get; set; }
	}
}
