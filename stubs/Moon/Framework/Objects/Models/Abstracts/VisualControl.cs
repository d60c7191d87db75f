// Stand-in for the Moon engine's visual control: an object that takes touches on its rectangle and
// hands them to the handlers set on it.
using System;

namespace Moon.Framework.Objects.Models.Abstracts
{
	public class VisualControl : VisualObject
	{
		public VisualControl()
		{
			UserInteractions = true;
		}

		/// <summary>
		/// Called when a touch is lifted on the control.
		/// </summary>
		public Action<VisualControl, MotionData> UpHandler { get; set; }
	}
}
