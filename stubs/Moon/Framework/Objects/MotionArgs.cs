// Stand-in for the Moon engine's touch arguments.
using System.Collections.Generic;

namespace Moon.Framework.Objects
{
	public class MotionArgs
	{
		public MotionInfo MotionInfo { get; set; }

		public List<MotionInfo> MotionInfos { get; set; } = new List<MotionInfo>();

		public bool Handled { get; set; }
	}
}
