// Stand-in for the Moon engine's Android platform factory: the app context and where local files go.
using Android.Content;

namespace Moon.Framework.Platform
{
	public class PlatformFactory
	{
		public PlatformFactory(Context context, bool localPath)
		{
			Context = context;
			LocalPath = localPath;
		}

		public Context Context { get; }

		public bool LocalPath { get; }

		/// <summary>
		/// The device's id, which keys the app on this device.
		/// </summary>
		public string CreateApplicationPlatformKey()
		{
			return Android.Provider.Settings.Secure.GetString(Context?.ContentResolver, Android.Provider.Settings.Secure.AndroidId);
		}
	}
}
