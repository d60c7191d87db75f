// Stand-in for the Moon engine's gesture arguments: the gestures recognised this time.
using System.Collections.Generic;

namespace Moon.Framework.Objects.Models.Scripting
{
	public class GestureArgs
	{
		public List<Gestures> Gestures { get; } = new List<Gestures>();

		public bool Contains(Gestures gesture)
		{
			return Gestures.Contains(gesture);
		}
	}
}
