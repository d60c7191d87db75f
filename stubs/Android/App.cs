// Stand-in for Xamarin.Android's Android.App: activities, the application, their attributes, system managers and Instrumentation, which drives the lifecycle as the Android host does.
using System;
using Android.Content;
using Android.Content.PM;
using Android.Content.Res;
using Android.OS;
using Android.Runtime;
using Android.Views;

namespace Android.App
{
	public enum Result
	{
		Canceled = 0,
		FirstUser = 1,
		Ok = -1
	}

	[AttributeUsage(AttributeTargets.Class)]
	public sealed class ActivityAttribute : Attribute
	{
		public string Label { get; set; }
		public bool MainLauncher { get; set; }
		public string Icon { get; set; }
		public string Theme { get; set; }
		public ScreenOrientation ScreenOrientation { get; set; }
		public LaunchMode LaunchMode { get; set; }
		public ConfigChanges ConfigurationChanges { get; set; }
		public bool MultiProcess { get; set; }
		public bool HardwareAccelerated { get; set; }
	}

	[AttributeUsage(AttributeTargets.Class)]
	public sealed class ApplicationAttribute : Attribute
	{
		public bool Debuggable { get; set; }
		public bool LargeHeap { get; set; }
		public string Icon { get; set; }
		public string Label { get; set; }
	}

	public class Application : Context
	{
		public Application()
		{
			Context = this;
		}

		public Application(IntPtr handle, JniHandleOwnership transfer) : base(handle, transfer)
		{
			Context = this;
		}

		/// <summary>
		/// The process's application context: the application created last.
		/// </summary>
		public static Android.Content.Context Context { get; private set; }

		public virtual void OnCreate()
		{
		}

		public virtual void OnConfigurationChanged(Configuration newConfig)
		{
		}

		public virtual void OnLowMemory()
		{
		}

		public virtual void OnTrimMemory(TrimMemory level)
		{
		}

		public virtual void OnTerminate()
		{
		}
	}

	public class Activity : Context
	{
		public Window Window { get; } = new Window();

		public bool IsFinishing { get; private set; }

		public View ContentView { get; private set; }

		public int ContentLayout { get; private set; }

		protected virtual void OnCreate(Bundle savedInstanceState)
		{
		}

		protected virtual void OnStart()
		{
		}

		protected virtual void OnResume()
		{
		}

		protected virtual void OnPause()
		{
		}

		protected virtual void OnStop()
		{
		}

		protected virtual void OnDestroy()
		{
		}

		protected virtual void OnActivityResult(int requestCode, Result resultCode, Intent data)
		{
		}

		public virtual void OnRequestPermissionsResult(int requestCode, string[] permissions, [GeneratedEnum] Permission[] grantResults)
		{
		}

		public virtual void OnWindowFocusChanged(bool hasFocus)
		{
		}

		/// <summary>
		/// Android's Activity passes the event to its window's views and then to OnTouchEvent; this
		/// stub dispatches nothing and always returns false.
		/// </summary>
		public virtual bool DispatchTouchEvent(MotionEvent ev)
		{
			return false;
		}

		public virtual bool DispatchGenericMotionEvent(MotionEvent ev)
		{
			return false;
		}

		/// <summary>
		/// The Back key's release calls OnBackPressed, as Android's default key handling does.
		/// </summary>
		public virtual bool DispatchKeyEvent(KeyEvent e)
		{
			if (e.KeyCode == Keycode.Back && e.Action == KeyEventActions.Up)
			{
				OnBackPressed();
				return true;
			}
			return false;
		}

		public virtual void OnBackPressed()
		{
			Finish();
		}

		public bool RequestWindowFeature(WindowFeatures featureId)
		{
			Window.Features |= featureId;
			return true;
		}

		public void SetContentView(View view)
		{
			ContentView = view;
			(view as SurfaceView)?.Attach();
		}

		/// <summary>
		/// Android inflates this layout into the window; this stub only records the resource id and
		/// leaves ContentView as it is.
		/// </summary>
		public void SetContentView(int layoutResId)
		{
			ContentLayout = layoutResId;
		}

		/// <summary>
		/// Android goes on to pause, stop and destroy a finished activity; here only IsFinishing is
		/// set, so a host must make those lifecycle calls itself.
		/// </summary>
		public void Finish()
		{
			IsFinishing = true;
		}

		internal void PerformCreate(Bundle bundle) => OnCreate(bundle);
		internal void PerformStart() => OnStart();
		internal void PerformResume() => OnResume();
		internal void PerformPause() => OnPause();
		internal void PerformStop() => OnStop();
		internal void PerformDestroy() => OnDestroy();
	}

	/// <summary>
	/// Calls an activity's lifecycle methods, as Android's Instrumentation does for a test or a host.
	/// </summary>
	public class Instrumentation : Java.Lang.Object
	{
		public void CallActivityOnCreate(Activity activity, Bundle icicle) => activity.PerformCreate(icicle);
		public void CallActivityOnStart(Activity activity) => activity.PerformStart();
		public void CallActivityOnResume(Activity activity) => activity.PerformResume();
		public void CallActivityOnPause(Activity activity) => activity.PerformPause();
		public void CallActivityOnStop(Activity activity) => activity.PerformStop();
		public void CallActivityOnDestroy(Activity activity) => activity.PerformDestroy();
	}

	public class ActivityManager : Java.Lang.Object
	{
		public class MemoryInfo : Java.Lang.Object
		{
			public long AvailMem { get; set; }
		}

		/// <summary>
		/// The stand-in device reports no memory figures.
		/// </summary>
		public void GetMemoryInfo(MemoryInfo outInfo)
		{
		}

		/// <summary>
		/// This gives one blank MemoryInfo per pid, where Android fills in figures.
		/// </summary>
		public Debug.MemoryInfo[] GetProcessMemoryInfo(int[] pids)
		{
			return Array.ConvertAll(pids, pid => new Debug.MemoryInfo());
		}
	}

	public class NotificationManager : Java.Lang.Object
	{
		/// <summary>
		/// The stand-in shows no notifications, so there is none to remove.
		/// </summary>
		public void Cancel(int id)
		{
		}
	}
}
