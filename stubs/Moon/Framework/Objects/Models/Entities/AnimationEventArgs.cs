// Stand-in for the Moon engine's skeleton animation event arguments.
using System;

namespace Moon.Framework.Objects.Models.Entities
{
	public class AnimationEventArgs : EventArgs
	{
		public string EventName { get; set; }
	}
}
