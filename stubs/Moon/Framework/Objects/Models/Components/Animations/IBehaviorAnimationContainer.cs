// Stand-in for the Moon engine's source of animations for a state controller.
namespace Moon.Framework.Objects.Models.Components.Animations
{
	public interface IBehaviorAnimationContainer
	{
		BasicAnimation FindAnimation(string name);
	}
}
