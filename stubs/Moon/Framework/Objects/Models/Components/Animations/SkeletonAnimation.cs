// Stand-in for the Moon engine's skeleton animation: its time can be set and a frame applied.
namespace Moon.Framework.Objects.Models.Components.Animations
{
	public class SkeletonAnimation : BasicAnimation
	{
		public void AnimationSetTime(float time)
		{
			Time = time;
		}

		public void ApplyFrame(float time)
		{
			Time = time;
		}
	}
}
