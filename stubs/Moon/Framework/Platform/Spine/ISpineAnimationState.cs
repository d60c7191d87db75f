// Stand-in for the Moon engine's skeleton animation state.
namespace Moon.Framework.Platform.Spine
{
	public interface ISpineAnimationState
	{
		void SetAnimation(ISpineAnimation animation, bool loop, bool reset);

		void Update(float time);

		void Apply(object skeleton);
	}
}
