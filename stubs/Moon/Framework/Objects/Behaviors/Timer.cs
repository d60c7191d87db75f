// Stand-in for the Moon engine's one-shot timer: calls its handler once the scene's time passes.
using System;
using Moon.Framework.Objects.Models.Abstracts;
using Moon.Framework.Objects.Models.Scenes;

namespace Moon.Framework.Objects.Behaviors
{
	public class Timer : BasicObject
	{
		private readonly BasicScene _scene;
		private readonly EventHandler _handler;
		private float _left;

		private Timer(BasicScene scene, EventHandler handler, float time)
		{
			_scene = scene;
			_handler = handler;
			_left = time;
		}

		public static Timer StartTimer(BasicScene scene, EventHandler handler, float time)
		{
			var timer = new Timer(scene, handler, time);
			scene.AddUpdateObject(timer);
			return timer;
		}

		public void Stop()
		{
			_scene.RemoveUpdateObject(this);
		}

		public override void Update(float time)
		{
			_left -= time;
			if (_left > 0)
				return;
			Stop();
			_handler?.Invoke(this, EventArgs.Empty);
		}
	}
}
