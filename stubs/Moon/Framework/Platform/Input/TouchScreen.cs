// Stand-in for the Moon engine's touch screen: it holds the touches that are set on it.
using System.Collections.Generic;

namespace Moon.Framework.Platform.Input
{
	public class TouchScreen
	{
		public List<TouchInfo> Touches { get; } = new List<TouchInfo>();

		public IEnumerable<TouchInfo> GetTouches()
		{
			return Touches;
		}

		/// <summary>
		/// The touches that are down, each under its own key (the touch itself).
		/// </summary>
		public Dictionary<object, TouchInfo> GetTouchesDictionary()
		{
			var touches = new Dictionary<object, TouchInfo>();
			foreach (var touch in Touches)
				touches.Add(touch, touch);
			return touches;
		}
	}
}
