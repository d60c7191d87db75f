// Stand-in for Xamarin.Android's Android.Content, .Content.PM and .Content.Res: the context, intents, packages and configuration 003 calls.
using System;
using System.Collections.Generic;
using Android.App;
using Android.Content.PM;
using Android.Content.Res;

namespace Android.Content
{
	public abstract class Context : Java.Lang.Object
	{
		public const string ActivityService = "activity";
		public const string NotificationService = "notification";

		private static readonly ActivityManager _activityManager = new ActivityManager();
		private static readonly NotificationManager _notificationManager = new NotificationManager();

		protected Context()
		{
		}

		protected Context(IntPtr handle, Runtime.JniHandleOwnership transfer) : base(handle, transfer)
		{
		}

		public virtual Context ApplicationContext => Application.Context;

		public ContentResolver ContentResolver { get; } = new ContentResolver();

		public PackageManager PackageManager { get; } = new PackageManager();

		/// <summary>
		/// The package name is the app assembly's name in lower case.
		/// </summary>
		public string PackageName => GetType().Assembly.GetName().Name.ToLowerInvariant();

		public Resources Resources { get; } = new Resources();

		public Java.Lang.Object GetSystemService(string name)
		{
			switch (name)
			{
				case ActivityService:
					return _activityManager;
				case NotificationService:
					return _notificationManager;
			}
			// Any name other than these two gives null here, while Android returns a manager for
			// each of its system services.
			return null;
		}

		public void StartActivity(Type type)
		{
			StartActivity(new Intent(this, type));
		}

		/// <summary>
		/// The stand-in has no activity stack: started intents are kept for the host to read.
		/// </summary>
		public void StartActivity(Intent intent)
		{
			// Nothing is launched and no lifecycle method of the target activity runs.
			Intent.Started.Add(intent);
		}
	}

	public enum TrimMemory
	{
		Complete = 80
	}

	public class ContentResolver : Java.Lang.Object
	{
	}

	public class Intent : Java.Lang.Object
	{
		public static readonly List<Intent> Started = new List<Intent>();

		public Intent(Context context, Type type)
		{
			Component = type;
		}

		public Type Component { get; }
	}

	public interface ISharedPreferences
	{
		bool Contains(string key);

		string GetString(string key, string defValue);

		bool GetBoolean(string key, bool defValue);

		ISharedPreferencesEditor Edit();
	}

	public interface ISharedPreferencesEditor
	{
		ISharedPreferencesEditor PutString(string key, string value);

		ISharedPreferencesEditor PutBoolean(string key, bool value);

		bool Commit();
	}
}

namespace Android.Content.PM
{
	public enum ScreenOrientation
	{
		SensorLandscape = 6
	}

	public enum LaunchMode
	{
		SingleTask = 2
	}

	[Flags]
	public enum ConfigChanges
	{
		Mcc = 0x1,
		Mnc = 0x2,
		Locale = 0x4,
		Touchscreen = 0x8,
		Keyboard = 0x10,
		KeyboardHidden = 0x20,
		Navigation = 0x40,
		Orientation = 0x80,
		ScreenLayout = 0x100,
		UiMode = 0x200,
		ScreenSize = 0x400,
		SmallestScreenSize = 0x800,
		FontScale = 0x40000000
	}

	public enum Permission
	{
		Denied = -1,
		Granted = 0
	}

	[Flags]
	public enum PackageInfoFlags
	{
		Signatures = 0x40
	}

	public class PackageManager : Java.Lang.Object
	{
		/// <summary>
		/// The app here is an unsigned build, so its package has no signatures.
		/// </summary>
		public PackageInfo GetPackageInfo(string packageName, PackageInfoFlags flags)
		{
			return new PackageInfo();
		}
	}

	public class PackageInfo : Java.Lang.Object
	{
		public IList<Signature> Signatures { get; } = new List<Signature>();
	}

	public class Signature : Java.Lang.Object
	{
		private readonly byte[] _signature;

		public Signature(byte[] signature)
		{
			_signature = signature;
		}

		public byte[] ToByteArray()
		{
			return (byte[])_signature.Clone();
		}
	}
}

namespace Android.Content.Res
{
	[Flags]
	public enum ScreenLayout
	{
		SizeMask = 0x0f,
		SizeNormal = 0x02,
		SizeLarge = 0x03
	}

	public class Configuration : Java.Lang.Object
	{
		/// <summary>
		/// The stand-in device has a normal-size screen.
		/// </summary>
		public ScreenLayout ScreenLayout { get; set; } = ScreenLayout.SizeNormal;
	}

	public class Resources : Java.Lang.Object
	{
		public Configuration Configuration { get; } = new Configuration();
	}
}
