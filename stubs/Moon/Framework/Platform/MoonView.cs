// Stand-in for the Moon engine's Android view: its surface loads the renderer, touches queue for the next frame, and RunSceneUpdate runs a frame of the game.
using System.Collections.Generic;
using Android.App;
using Android.Graphics;
using Android.Views;
using Moon.Framework.Objects;

namespace Moon.Framework.Platform
{
	public class MoonView : SurfaceView, ISurfaceHolderCallback
	{
		private readonly Queue<MotionEvent> _touches = new Queue<MotionEvent>();

		public MoonView(Activity activity) : base(activity)
		{
			Holder.AddCallback(this);
		}

		public MoonRenderer Renderer { get; } = new MoonRenderer();

		public bool IsPaused { get; private set; }

		/// <summary>
		/// Touches that frames have taken from the queue.
		/// </summary>
		public int TouchesHandled { get; private set; }

		public bool OnTouch(View v, MotionEvent e)
		{
			lock (_touches)
			{
				_touches.Enqueue(e);
			}
			return true;
		}

		public void OnPause()
		{
			IsPaused = true;
		}

		public void OnResume()
		{
			IsPaused = false;
		}

		public void RunSceneUpdate(float elapsed)
		{
			lock (_touches)
			{
				TouchesHandled += _touches.Count;
				_touches.Clear();
			}
			Services.Locate<Game>()?.Update(elapsed);
		}

		public void SurfaceCreated(ISurfaceHolder holder)
		{
		}

		public void SurfaceChanged(ISurfaceHolder holder, Format format, int width, int height)
		{
			Renderer.Load(width, height);
		}

		public void SurfaceDestroyed(ISurfaceHolder holder)
		{
		}
	}
}
