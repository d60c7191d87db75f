// Stand-in for the Moon engine's untyped state controller.
namespace Moon.Framework.Objects.Behaviors.States
{
	public interface IStateController
	{
	}
}
