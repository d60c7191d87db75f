// Stand-in for the Moon engine's touch control of the camera.
namespace Moon.Framework.Objects.Behaviors.CameraController
{
	public interface ICameraTouchController
	{
		bool InputEnabled { get; set; }

		void AddInputEnabler(IInputEnabler value);

		void RemoveInputEnabler(IInputEnabler value);
	}
}
