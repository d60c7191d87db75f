// Stand-in for the Moon engine's state update hook.
namespace Moon.Framework.Objects.Behaviors.States
{
	public interface IStateUpdate
	{
	}
}
