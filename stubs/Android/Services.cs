// Stand-in for the other Android-only SDKs 003 binds: Unity Ads (serves no ad), FMOD's Java side (a sound device), ExpansionDownloader and Plugin.CurrentActivity.
using Android.App;

namespace Com.Unity3d.Ads
{
	public interface IUnityAdsListener
	{
		void OnUnityAdsError(UnityAds.UnityAdsError p0, string p1);

		void OnUnityAdsFinish(string p0, UnityAds.FinishState p1);

		void OnUnityAdsReady(string p0);

		void OnUnityAdsStart(string p0);
	}

	/// <summary>
	/// An ad network that has no ad to serve: nothing is ever ready, and a show reports an error.
	/// </summary>
	public static class UnityAds
	{
		private static IUnityAdsListener _listener;

		public enum PlacementState
		{
			Ready,
			NotAvailable,
			Disabled,
			Waiting,
			NoFill
		}

		public enum FinishState
		{
			Error,
			Skipped,
			Completed
		}

		public sealed class UnityAdsError
		{
			private readonly string _name;

			private UnityAdsError(string name)
			{
				_name = name;
			}

			public static UnityAdsError NotInitialized { get; } = new UnityAdsError("NOT_INITIALIZED");

			public static UnityAdsError ShowError { get; } = new UnityAdsError("SHOW_ERROR");

			public string Name()
			{
				return _name;
			}
		}

		public static bool IsInitialized { get; private set; }

		/// <summary>
		/// This is always false, unlike the real SDK, where it turns true once an ad can be shown.
		/// </summary>
		public static bool IsReady => false;

		public static void Initialize(Activity activity, string gameId, IUnityAdsListener listener)
		{
			_listener = listener;
			IsInitialized = true;
		}

		public static PlacementState GetPlacementState(string placementId)
		{
			return IsInitialized ? PlacementState.NoFill : PlacementState.NotAvailable;
		}

		public static void Show(Activity activity, string placementId)
		{
			// A show only reports an error to the listener; no ad starts or finishes, so
			// OnUnityAdsStart and OnUnityAdsFinish are never called.
			_listener?.OnUnityAdsError(IsInitialized ? UnityAdsError.ShowError : UnityAdsError.NotInitialized, "no ad to show for " + placementId);
		}
	}
}

namespace Org.Fmod
{
	using Android.Content;

	public class FMOD : Java.Lang.Object
	{
		public static bool IsInitialized { get; private set; }

		public static void Init(Context context)
		{
			IsInitialized = true;
		}

		public static void Close()
		{
			IsInitialized = false;
		}
	}
}

namespace ExpansionDownloader
{
	public static class DownloadNotification
	{
		public const int NotificationId = 1;
	}
}

namespace Plugin.CurrentActivity
{
	public class CrossCurrentActivity
	{
		public static CrossCurrentActivity Current { get; } = new CrossCurrentActivity();

		public Application Application { get; private set; }

		public void Init(Application application)
		{
			Application = application;
		}
	}
}
