// Stand-in for the Moon engine's touch hook that runs after every behaviour has had the touch.
namespace Moon.Framework.Objects.Models.Scripting
{
	public interface IAfterMotionBehavior
	{
		void AfterMotion(MotionArgs e);
	}
}
