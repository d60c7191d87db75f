// Stand-in for the Moon engine's pinch (scale) gesture arguments.
namespace Moon.Framework.Objects.Models.Scripting
{
	public class MotionScaleArgs
	{
	}
}
