// Stand-in for the Moon engine's relay of the Android activity's events to the engine's parts.
using System;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;

namespace Moon.Framework.Platform
{
	public class ActivityEvents
	{
		private readonly Handler _uiHandler = new Handler();

		public static ActivityEvents Main { get; } = new ActivityEvents();

		public event Action<Bundle> OnCreate;
		public event Action OnStart;
		public event Action OnStop;
		public event Action OnPause;
		public event Action OnResume;
		public event Action OnDestroy;
		public event Action<int, Result, Intent> OnActivityResult;
		public event Action<int, string[], Permission[]> OnRequestPermissionResult;

		public void InvokeOnCreate(Bundle bundle) => OnCreate?.Invoke(bundle);
		public void InvokeOnStart() => OnStart?.Invoke();
		public void InvokeOnStop() => OnStop?.Invoke();
		public void InvokeOnPause() => OnPause?.Invoke();
		public void InvokeOnResume() => OnResume?.Invoke();
		public void InvokeOnDestroy() => OnDestroy?.Invoke();
		public void InvokeOnActivityResult(int requestCode, Result resultCode, Intent data) => OnActivityResult?.Invoke(requestCode, resultCode, data);
		public void InvokeRequestPermissionResult(int requestCode, string[] permissions, Permission[] grantResults) => OnRequestPermissionResult?.Invoke(requestCode, permissions, grantResults);

		/// <summary>
		/// Posts the action to the main (UI) thread's queue.
		/// </summary>
		public void InvokeInUIThread(Action action)
		{
			_uiHandler.Post(action);
		}
	}
}
