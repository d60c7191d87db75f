using Android.App;

namespace WelveVo
{
	/// <summary>
	/// The activity that plays a video under a VisibleMediaController, which finishes it on Back.
	/// </summary>
	[Activity(Label = "@string/activity_title", ScreenOrientation = Android.Content.PM.ScreenOrientation.SensorLandscape)]
	public class VideoActivity : Activity
	{
	}
}
