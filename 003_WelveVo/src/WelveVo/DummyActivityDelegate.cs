/*
 * Gives each activity lifecycle callback an empty body and has OnBackPressed return false. The
 * factories in this namespace hand out a fresh instance of it as their ad or analytics delegate.
 */
using Android.App;
using Moon.Framework.Platform;

namespace WelveVo
{
    public class DummyActivityDelegate : IGameActivityDelegate
    {
        #region IGameActivityDelegate

        public bool OnBackPressed(Activity activity)
        {
            return false;
        }

        public void OnCreate(Activity activity) { }

        public void OnDestroy(Activity activity) { }

        public void OnPause(Activity activity) { }

        public void OnResume(Activity activity) { }

        public void OnStart(Activity activity) { }

        public void OnStop(Activity activity) { }

        #endregion
    }
}
