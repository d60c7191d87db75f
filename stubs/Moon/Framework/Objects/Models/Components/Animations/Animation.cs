// Stand-in for the Moon engine's animation helpers.
namespace Moon.Framework.Objects.Models.Components.Animations
{
	public static class Animation
	{
		public static void SetTime(SkeletonAnimation animation, float time)
		{
			animation.AnimationSetTime(time);
		}
	}
}
