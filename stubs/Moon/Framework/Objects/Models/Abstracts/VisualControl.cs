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
		/// Called when a touch goes down on the control.
		/// </summary>
		public Action<VisualControl, MotionData> DownHandler { get; set; }

		/// <summary>
		/// Called when a touch is lifted on the control.
		/// </summary>
		public Action<VisualControl, MotionData> UpHandler { get; set; }

		/// <summary>
		/// Lets touches reach this control through parents that do not take them.
		/// </summary>
		public void AllowUserInteractionsForParents()
		{
			UserInteractions = true;
			for (var parent = Parent; parent != null; parent = parent.Parent)
				parent.UserInteractions = true;
		}
	}
}
