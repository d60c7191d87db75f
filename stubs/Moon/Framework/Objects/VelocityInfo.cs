// Stand-in for the Moon engine's record of a move: its offset and times.
using Moon.Framework.Mathematics;

namespace Moon.Framework.Objects
{
	public class VelocityInfo
	{
		public Vector Offset { get; set; }

		public float Time { get; set; }

		public float TimeDelta { get; set; }
	}
}
