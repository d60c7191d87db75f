// Stand-in for the Moon engine's camera controller: the camera closes on its target's first point at a
// fixed speed and runs the target's callback once there and the target stands still.
using System;
using Moon.Framework.Mathematics;
using Moon.Framework.Objects.Models.Abstracts;

namespace Moon.Framework.Objects.Behaviors.CameraController
{
	public class AbstractCameraController : ICameraController
	{
		private readonly Camera _camera;
		private ICameraTarget _target;
		private Action _callback;

		public AbstractCameraController(Camera camera)
		{
			_camera = camera;
		}

		/// <summary>
		/// Scene units a second.
		/// </summary>
		public float Velocity { get; set; } = 1500;

		public ICameraTouchController TouchController { get; set; }

		public void Load()
		{
			_target = null;
			_callback = null;
		}

		public void SetTarget(ICameraTarget target, Action callback = null, bool useSafeZone = false)
		{
			_target = target;
			_callback = callback;
		}

		public void Update(float time)
		{
			if (_target == null)
				return;
			var positions = _target.GetPositions();
			if (positions.Length == 0)
				return;
			var way = new Vector(positions[0].x - _camera.PositionX, positions[0].y - _camera.PositionY);
			var step = Velocity * time;
			if (way.GetLengthXY() > step)
				way = way.Normalize() * step;
			_camera.PositionX += way.x;
			_camera.PositionY += way.y;
			if (way.GetLengthXY() > 1 || _target.IsMoving)
				return;
			var callback = _callback;
			_callback = null;
			callback?.Invoke();
		}
	}
}
