using System;
using System.Collections.Generic;
using Moon.Framework.Objects.Behaviors.CameraController;

namespace Zaldezo.Controls
{
	/// <summary>
	/// Camera visits asked for while another runs wait their turn: each frame, when the camera is
	/// free, the next target is shown and the camera returns to the active player.
	/// </summary>
	public class CameraFocusQueue
	{
		private readonly ISceneGraphBehavior _scene;
		private readonly Queue<KeyValuePair<ICameraTarget, Action>> _targets = new Queue<KeyValuePair<ICameraTarget, Action>>();
		private bool _busy;

		public CameraFocusQueue(ISceneGraphBehavior scene)
		{
			_scene = scene;
		}

		public int Count
		{
			get { return _targets.Count; }
		}

		/// <summary>
		/// <paramref name="callback"/> runs when the camera reaches the target.
		/// </summary>
		public void Enqueue(ICameraTarget target, Action callback = null)
		{
			_targets.Enqueue(new KeyValuePair<ICameraTarget, Action>(target, callback));
		}

		public void Update()
		{
			if (_busy || _targets.Count == 0 || _scene.CameraController == null)
				return;

			var next = _targets.Dequeue();
			_busy = true;
			CameraHelper.FocusOnObject(_scene.CameraController, next.Key, () => _scene.ActualPlayer, next.Value, 1500, done => _busy = false);
		}
	}
}
