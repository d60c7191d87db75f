// Stand-in for the Moon engine's one touch point.
using Moon.Framework.Mathematics;

namespace Moon.Framework.Objects
{
	public class MotionInfo
	{
		public MotionType Type { get; set; }

		public Vector PositionScene { get; set; }

		public Vector PositionGuiScene { get; set; }

		public Vector PositionWindow { get; set; }

		public Vector PositionWindowScaled { get; set; }
	}
}
