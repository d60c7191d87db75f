// Stand-in for the Moon engine's skeleton animation event arguments.
using System;

namespace Moon.Framework.Objects.Adapters
{
	public class AnimationEventArgs : EventArgs
	{
		public string EventName { get; set; }
	}
}
