// Stand-in for the Moon engine's touch: where the finger is, as a share of the screen.
using Moon.Framework.Mathematics;

namespace Moon.Framework.Platform.Input
{
	public class TouchInfo
	{
		public Vector PercentPosition { get; set; }
	}
}
