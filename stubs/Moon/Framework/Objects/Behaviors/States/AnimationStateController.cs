// Stand-in for the Moon engine's state controller of a behaviour: the states' animations are found
// through the behaviour; it keeps the behaviour's sounds.
using Moon.Framework.Objects.Models.Components.Animations;

namespace Moon.Framework.Objects.Behaviors.States
{
	public class AnimationStateController<TBehavior> : StateController where TBehavior : IBehaviorAnimationContainer
	{
		public AnimationStateController(TBehavior behavior)
			: this(behavior, false)
		{
		}

		public AnimationStateController(TBehavior behavior, bool forceLazy)
		{
			Behavior = behavior;
			if (behavior is Models.Scripting.BasicBehavior owner)
				owner.StateController = this;
			AnimationController = new AnimationController(behavior);
		}

		public TBehavior Behavior { get; }

		public AnimationController AnimationController { get; }

		public SoundController SoundController { get; } = new SoundController();

		protected override BasicAnimation FindAnimation(string name)
		{
			return AnimationController.Find(name);
		}
	}
}
