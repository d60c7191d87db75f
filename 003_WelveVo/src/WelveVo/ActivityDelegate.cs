/*
 * Forwards each Android activity lifecycle callback to every delegate in
 * ApplicationConfig.Delegates, in array order, and passes the same activity to each. The array is
 * read again on every callback, so a change to that configuration applies from the next lifecycle
 * event. Two more delegates are built when an instance is constructed, through the Ad and
 * Analytics factories.
 */
using Android.App;
using Moon.Framework.Platform;

namespace WelveVo
{
    public class ActivityDelegate : IGameActivityDelegate
    {
        private readonly IGameActivityDelegate _adDelegate = Ad.GetDelegate();
        private readonly IGameActivityDelegate _analyticsDelegate = Analytics.GetDelegate();

        private IGameActivityDelegate[] Delegates => ApplicationConfig.Delegates;

        public void OnCreate(Activity activity)
        {
            // If one delegate throws, the loop stops and the delegates after it miss this
            // callback.
            foreach (var @delegate in Delegates)
            {
                @delegate.OnCreate(activity);
            }
        }

        public void OnPause(Activity activity)
        {
            foreach (var @delegate in Delegates)
            {
                @delegate.OnPause(activity);
            }
        }

        public void OnResume(Activity activity)
        {
            foreach (var @delegate in Delegates)
            {
                @delegate.OnResume(activity);
            }
        }

        public void OnDestroy(Activity activity)
        {
            foreach (var @delegate in Delegates)
            {
                @delegate.OnDestroy(activity);
            }
        }

        public void OnStop(Activity activity)
        {
            foreach (var @delegate in Delegates)
            {
                @delegate.OnStop(activity);
            }
        }

        public void OnStart(Activity activity)
        {
            foreach (var @delegate in Delegates)
            {
                @delegate.OnStart(activity);
            }
        }
    }
}
