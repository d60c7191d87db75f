// Stand-in for the Moon engine's plain state of a state controller (no animation of its own).
namespace Moon.Framework.Objects.Behaviors.States
{
	public abstract class State<TController> : AnimationState<TController>
	{
	}
}
