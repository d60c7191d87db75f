// Stand-in for the Moon engine's animation state bound to its controller type.
namespace Moon.Framework.Objects.Behaviors.States
{
	public abstract class AnimationState<TController> : AnimationStateBase
	{
		public TController Controller { get; set; }

		public override void BindController(StateController controller)
		{
			if (controller is TController typed)
				Controller = typed;
		}
	}
}
