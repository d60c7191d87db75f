// Stand-in for the Moon engine's control: an object that takes touches and calls its handler on a Down.
using System;

namespace Moon.Framework.Objects.Models.Abstracts
{
	public class VisualControl : VisualObject
	{
		public Action<VisualControl, MotionData> DownHandler { get; set; }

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
