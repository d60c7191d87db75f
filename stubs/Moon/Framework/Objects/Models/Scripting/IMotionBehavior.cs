// Stand-in for the Moon engine's touch hook of a behaviour.
namespace Moon.Framework.Objects.Models.Scripting
{
	public interface IMotionBehavior
	{
		void Motion(MotionArgs e);
	}
}
