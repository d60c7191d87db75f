// Stand-in for the Moon engine's handler that the scene's touch input hands its touches to.
namespace Moon.Framework.Objects.Behaviors.InputController
{
	public interface IInputTouchDelegate
	{
	}
}
