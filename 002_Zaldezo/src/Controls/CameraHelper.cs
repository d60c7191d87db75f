using System;
using Moon.Framework.Objects.Behaviors.CameraController;

namespace Zaldezo.Controls
{
	/// <summary>
	/// Shows the user what a trigger switched: the camera goes to the object, the change is
	/// applied there, and the camera comes back to the active player.
	/// </summary>
	public static class CameraHelper
	{
		/// <summary>
		/// Goes to <paramref name="target"/>, runs <paramref name="callback"/> there, waits until
		/// the object has stopped moving, then returns to the player and calls
		/// <paramref name="finish"/> with true.
		/// </summary>
		public static void FocusUntilObjectStop(ICameraController controller, ICameraTarget target, Func<ICameraTarget> player, Action callback, float velocity, Action<bool> finish)
		{
			SetVelocity(controller, velocity);
			controller.SetTarget(target, () =>
			{
				callback?.Invoke();
				controller.SetTarget(target, () => Return(controller, player, finish));
			});
		}

		/// <summary>
		/// Goes to <paramref name="target"/>, runs <paramref name="callback"/> there, then returns
		/// to the player and calls <paramref name="finish"/> with true.
		/// </summary>
		public static void FocusOnObject(ICameraController controller, ICameraTarget target, Func<ICameraTarget> player, Action callback, float velocity, Action<bool> finish)
		{
			SetVelocity(controller, velocity);
			controller.SetTarget(target, () =>
			{
				callback?.Invoke();
				Return(controller, player, finish);
			});
		}

		private static void Return(ICameraController controller, Func<ICameraTarget> player, Action<bool> finish)
		{
			controller.SetTarget(player(), () =>
			{
				controller.SetTarget(null);
				finish?.Invoke(true);
			});
		}

		/// <summary>
		/// Scene units a second the camera moves at.
		/// </summary>
		private static void SetVelocity(ICameraController controller, float velocity)
		{
			if (controller is AbstractCameraController abstractController)
				abstractController.Velocity = velocity;
		}
	}
}
