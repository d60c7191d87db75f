// Stand-in for the Moon engine's camera target: the points the camera keeps in view.
using Moon.Framework.Mathematics;

namespace Moon.Framework.Objects.Behaviors.CameraController
{
	public interface ICameraTarget
	{
		Vector[] GetPositions();

		bool IsMoving { get; }
	}
}
