// Stand-in for the Moon engine's camera controller: it brings the camera to a target.
using System;

namespace Moon.Framework.Objects.Behaviors.CameraController
{
	public interface ICameraController
	{
		ICameraTouchController TouchController { get; set; }

		/// <summary>
		/// Moves the camera to the target; <paramref name="callback"/> runs once it is there.
		/// </summary>
		void SetTarget(ICameraTarget target, Action callback = null, bool useSafeZone = false);

		void Update(float time);
	}
}
