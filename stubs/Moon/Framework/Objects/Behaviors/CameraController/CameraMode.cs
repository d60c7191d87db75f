// Stand-in for the Moon engine's camera modes: following a target or moved by touch.
namespace Moon.Framework.Objects.Behaviors.CameraController
{
	public enum CameraMode
	{
		Target,
		Free
	}
}
