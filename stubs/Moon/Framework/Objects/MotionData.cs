// Stand-in for the Moon engine's touch data that a control's handlers receive.
namespace Moon.Framework.Objects
{
	public class MotionData
	{
		public MotionInfo MotionInfo { get; set; }
	}
}
