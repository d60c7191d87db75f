using Android.App;
using Android.Content.PM;
using Android.OS;

namespace WelveVo
{
	/// <summary>
	/// Shown while the expansion (OBB) file is missing: it shows the download screen and starts the
	/// game once the file is in place.
	/// </summary>
	[Activity(Label = "@string/activity_title"
		 , Theme = "@style/splashScreenTheme"
		 , ScreenOrientation = ScreenOrientation.SensorLandscape
		 , LaunchMode = LaunchMode.SingleTask)]
	public class SplashActivity : Activity
	{
		protected override void OnCreate(Bundle bundle)
		{
			base.OnCreate(bundle);
			SetContentView(Resource.Layout.start_splash);
		}

		protected override void OnResume()
		{
			base.OnResume();
			if (!MoonApplication.NeedObbLoading(this))
			{
				StartActivity(typeof(MainActivity));
				Finish();
			}
		}
	}
}
