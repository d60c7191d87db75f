// Stand-in for the Moon engine's hook into the Android activity's lifecycle.
using Android.App;

namespace Moon.Framework.Platform
{
	public interface IGameActivityDelegate
	{
		void OnCreate(Activity activity);

		void OnStart(Activity activity);

		void OnResume(Activity activity);

		void OnPause(Activity activity);

		void OnStop(Activity activity);

		void OnDestroy(Activity activity);
	}
}
