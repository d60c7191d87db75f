// Stand-in for the Moon engine's vote on the camera's touch input: input is on while every enabler allows it.
namespace Moon.Framework.Objects.Behaviors.CameraController
{
	public interface IInputEnabler
	{
		bool IsInputEnabled { get; }
	}
}
