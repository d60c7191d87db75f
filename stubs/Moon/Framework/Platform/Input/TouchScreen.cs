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
	}
}
