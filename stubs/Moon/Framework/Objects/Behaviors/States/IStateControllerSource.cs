// Stand-in for the Moon engine's state that knows its controller.
namespace Moon.Framework.Objects.Behaviors.States
{
	public interface IStateControllerSource
	{
		IStateController Controller { get; set; }
	}
}
