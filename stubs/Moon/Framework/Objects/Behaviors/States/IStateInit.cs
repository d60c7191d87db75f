// Stand-in for the Moon engine's state activation hook.
namespace Moon.Framework.Objects.Behaviors.States
{
	public interface IStateInit
	{
	}
}
