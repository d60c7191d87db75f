// Stand-in for Xamarin.Android's Android.Views and Android.Widget: views, the window, the surface and input events 003 calls.
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Graphics;
using Android.Runtime;

namespace Android.Views
{
	[Flags]
	public enum SystemUiFlags
	{
		Visible = 0,
		LowProfile = 0x1,
		HideNavigation = 0x2,
		Fullscreen = 0x4,
		LayoutHideNavigation = 0x200,
		LayoutFullscreen = 0x400,
		Immersive = 0x800
	}

	[Flags]
	public enum WindowFeatures
	{
		NoTitle = 1
	}

	[Flags]
	public enum WindowManagerFlags
	{
		KeepScreenOn = 0x80,
		Fullscreen = 0x400
	}

	public enum MotionEventActions
	{
		Down = 0,
		Up = 1,
		Move = 2
	}

	public enum MetaState
	{
		None = 0
	}

	public enum KeyEventActions
	{
		Down = 0,
		Up = 1
	}

	public enum Keycode
	{
		Back = 4,
		ButtonA = 96
	}

	public class MotionEvent : Java.Lang.Object
	{
		private float _x;
		private float _y;

		public MotionEventActions Action { get; private set; }

		public static MotionEvent Obtain(long downTime, long eventTime, MotionEventActions action, float x, float y, MetaState metaState)
		{
			// Only the action and coordinates are kept; Android's event also keeps the down time,
			// event time and meta state.
			return new MotionEvent { Action = action, _x = x, _y = y };
		}

		public float GetX()
		{
			return _x;
		}

		public float GetY()
		{
			return _y;
		}
	}

	public class KeyEvent : Java.Lang.Object
	{
		public KeyEvent(KeyEventActions action, Keycode code)
		{
			Action = action;
			KeyCode = code;
		}

		public KeyEventActions Action { get; }

		public Keycode KeyCode { get; }
	}

	public class View : Java.Lang.Object
	{
		public View(Context context)
		{
			Context = context;
		}

		protected View(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
		{
		}

		public Context Context { get; }

		public SystemUiFlags SystemUiVisibility { get; set; }

		public int BackgroundResource { get; private set; } = -1;

		public void SetBackgroundResource(int resid)
		{
			BackgroundResource = resid;
		}

		public virtual bool DispatchKeyEvent(KeyEvent e)
		{
			return false;
		}
	}

	public class Window : Java.Lang.Object
	{
		public WindowManagerFlags Flags { get; private set; }

		public WindowFeatures Features { get; set; }

		/// <summary>
		/// The decor view has a null Context here, while on a device it belongs to the window's
		/// context.
		/// </summary>
		public View DecorView { get; } = new View((Context)null);

		public void SetFlags(WindowManagerFlags flags, WindowManagerFlags mask)
		{
			Flags = (Flags & ~mask) | (flags & mask);
		}

		public void AddFlags(WindowManagerFlags flags)
		{
			SetFlags(flags, flags);
		}
	}

	public interface ISurfaceHolderCallback
	{
		void SurfaceChanged(ISurfaceHolder holder, Format format, int width, int height);

		void SurfaceCreated(ISurfaceHolder holder);

		void SurfaceDestroyed(ISurfaceHolder holder);
	}

	public interface ISurfaceHolder
	{
		void AddCallback(ISurfaceHolderCallback callback);
	}

	/// <summary>
	/// Its surface is created when the view is set as an activity's content, on a 1280x720 screen.
	/// </summary>
	public class SurfaceView : View
	{
		private readonly SurfaceHolder _holder = new SurfaceHolder();

		public SurfaceView(Context context) : base(context)
		{
		}

		public ISurfaceHolder Holder => _holder;

		internal void Attach()
		{
			foreach (var callback in _holder.Callbacks.ToArray())
			{
				callback.SurfaceCreated(_holder);
				callback.SurfaceChanged(_holder, Format.Rgba8888, 1280, 720);
			}
		}

		private class SurfaceHolder : ISurfaceHolder
		{
			public readonly List<ISurfaceHolderCallback> Callbacks = new List<ISurfaceHolderCallback>();

			public void AddCallback(ISurfaceHolderCallback callback)
			{
				Callbacks.Add(callback);
			}
		}
	}
}

namespace Android.Widget
{
	using Android.Views;

	public class MediaController : View
	{
		public MediaController(Context context) : base(context)
		{
		}

		protected MediaController(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
		{
		}

		public bool IsShowing { get; private set; }

		public virtual void Show()
		{
			Show(3000);
		}

		public virtual void Show(int timeout)
		{
			// The timeout is ignored and IsShowing stays true until Hide, whereas Android hides
			// the controller after that many milliseconds.
			IsShowing = true;
		}

		public virtual void Hide()
		{
			IsShowing = false;
		}
	}

	public class ImageView : View
	{
		public ImageView(Context context) : base(context)
		{
		}

		public sealed class ScaleType : Java.Lang.Object
		{
			private ScaleType()
			{
			}

			public static ScaleType FitCenter { get; } = new ScaleType();
		}
	}
}
