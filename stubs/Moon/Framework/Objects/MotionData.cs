// Stand-in for the Moon engine's touch data handed to a control's handlers.
using Moon.Framework.Mathematics;

namespace Moon.Framework.Objects
{
	public class MotionData
	{
		public Vector PositionScene { get; set; }
	}
}
