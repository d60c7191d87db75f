// Stand-in for the analytics SDKs 003 binds (AppCenter, Firebase Analytics, GameAnalytics): each records what it is given in Events.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content;
using Android.OS;

namespace Microsoft.AppCenter
{
	public static class AppCenter
	{
		public static readonly List<string> Events = new List<string>();

		/// <summary>
		/// The AppCenter SDK starts the given services with the app secret; this stub ignores the
		/// secret and only records the services' full names in Events.
		/// </summary>
		public static void Start(string appSecret, params Type[] services)
		{
			Events.Add("start " + string.Join(", ", services.Select(s => s.FullName)));
		}
	}
}

namespace Microsoft.AppCenter.Analytics
{
	public class Analytics
	{
	}
}

namespace Microsoft.AppCenter.Crashes
{
	public class Crashes
	{
	}
}

namespace Firebase.Analytics
{
	public class FirebaseAnalytics : Java.Lang.Object
	{
		private static readonly FirebaseAnalytics _instance = new FirebaseAnalytics();

		public readonly List<string> Events = new List<string>();

		public static FirebaseAnalytics GetInstance(Context context)
		{
			return _instance;
		}

		/// <summary>
		/// Firebase sends the event to its service; this stub only adds the name and the bundle's
		/// text to Events.
		/// </summary>
		public void LogEvent(string name, Bundle parameters)
		{
			Events.Add(name + " " + parameters);
		}
	}
}

namespace GameAnalyticsSDK
{
	public enum GAErrorSeverity
	{
		Critical,
		Debug,
		Error,
		Info,
		Warning
	}

	public enum GAProgressionStatus
	{
		Start,
		Complete,
		Fail
	}

	public enum GAResourceFlowType
	{
		Sink,
		Source
	}

	public static class GameAnalytics
	{
		public static readonly List<string> Events = new List<string>();

		private static void Add(string name, params object[] values)
		{
			Events.Add(name + "(" + string.Join(", ", values.Select(v => v is string[] a ? "[" + string.Join(", ", a) + "]" : v)) + ")");
		}

		public static void Initialize(Activity activity, string settings) => Add("Initialize", settings.Length + " chars of settings");
		public static void NewDesignEvent(string eventId) => Add("NewDesignEvent", eventId);
		public static void NewDesignEvent(string eventId, float value) => Add("NewDesignEvent", eventId, value);
		public static void NewBusinessEventGooglePlay(string currency, int amount, string itemType, string itemId, string cartType, string receipt, string signature) => Add("NewBusinessEventGooglePlay", currency, amount, itemType, itemId, cartType, receipt, signature);
		public static void NewErrorEvent(GAErrorSeverity severity, string message) => Add("NewErrorEvent", severity, message);
		public static void NewProgressionEvent(GAProgressionStatus status, string progression01, string progression02, string progression03) => Add("NewProgressionEvent", status, progression01, progression02, progression03);
		public static void NewResourceEvent(GAResourceFlowType flowType, string currency, float amount, string itemType, string itemId) => Add("NewResourceEvent", flowType, currency, amount, itemType, itemId);
		public static void SetAvailableCustomDimensions01(string[] dimensions) => Add("SetAvailableCustomDimensions01", dimensions);
		public static void SetAvailableCustomDimensions02(string[] dimensions) => Add("SetAvailableCustomDimensions02", dimensions);
		public static void SetAvailableCustomDimensions03(string[] dimensions) => Add("SetAvailableCustomDimensions03", dimensions);
		public static void SetAvailableResourceCurrencies(string[] currencies) => Add("SetAvailableResourceCurrencies", currencies);
		public static void SetAvailableResourceItemTypes(string[] itemTypes) => Add("SetAvailableResourceItemTypes", itemTypes);
		public static void SetCustomDimension01(string dimension) => Add("SetCustomDimension01", dimension);
		public static void SetCustomDimension02(string dimension) => Add("SetCustomDimension02", dimension);
		public static void SetCustomDimension03(string dimension) => Add("SetCustomDimension03", dimension);
	}
}
