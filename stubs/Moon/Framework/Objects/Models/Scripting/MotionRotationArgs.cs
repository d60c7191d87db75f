// Stand-in for the Moon engine's two-finger rotation gesture arguments.
namespace Moon.Framework.Objects.Models.Scripting
{
	public class MotionRotationArgs
	{
	}
}
