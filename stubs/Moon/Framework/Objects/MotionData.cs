// Stand-in for the Moon engine's touch data that a control's handlers receive.
using Moon.Framework.Mathematics;

namespace Moon.Framework.Objects
{
	public class MotionData
	{
		/// <summary>
		/// Where the touch is, in scene units.
		/// </summary>
		public Vector PositionScene { get; set; }
	}
}
