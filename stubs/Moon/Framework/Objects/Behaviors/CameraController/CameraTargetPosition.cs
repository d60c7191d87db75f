// Stand-in for the Moon engine's camera target at a fixed point.
using Moon.Framework.Mathematics;

namespace Moon.Framework.Objects.Behaviors.CameraController
{
	public class CameraTargetPosition : ICameraTarget
	{
		private readonly Vector _position;

		public CameraTargetPosition(Vector position)
		{
			_position = position;
		}

		public Vector[] GetPositions()
		{
			return new[] { _position };
		}

		public bool IsMoving
		{
			get { return false; }
		}
	}
}
