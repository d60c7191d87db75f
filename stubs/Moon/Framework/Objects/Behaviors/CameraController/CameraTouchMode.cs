// Stand-in for the Moon engine's touch modes of a camera.
namespace Moon.Framework.Objects.Behaviors.CameraController
{
	public enum CameraTouchMode
	{
		None,
		FreeMove
	}
}
