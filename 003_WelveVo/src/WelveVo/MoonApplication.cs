using Android.App;
using Android.Content;
using Android.Runtime;

using ExpansionDownloader;

using Java.Lang;

using Moon.Framework;
using Moon.Framework.Billing;
using Moon.Framework.Objects;
using Moon.Framework.Platform;
using Moon.Framework.Platform.Analytics;
using Moon.Framework.Platform.Rendering.OpenGL;
using Moon.Framework.Utilities;

using Plugin.CurrentActivity;

using System;
using System.Collections.Generic;
using System.IO;

using Math = System.Math;
using Thread = Java.Lang.Thread;

namespace WelveVo
{
#if false // A shorter copy of InitFacadesConfig.cs, which is the one built.
	public enum InitFacadesConfig
	{
		None,
		Application,
		Activity
	}
#endif

	/// <summary>
	/// Runs before any activity and installs crash logging for both managed and Java threads.
	/// </summary>
	[global::Android.App.Application(Debuggable = false, LargeHeap = false, Icon = "@drawable/icon", Label = "@string/app_name")]
	public class MoonApplication : Android.App.Application, Thread.IUncaughtExceptionHandler
	{
		public static string Tag = "WelveVo";
		public static InitFacadesConfig InitFacadesConfig = InitFacadesConfig.Activity;

		public MoonApplication(IntPtr handle, JniHandleOwnership ownerShip) : base(handle, ownerShip)
		{
		}

		/// <summary>
		/// Logs the crash and sends it as a "crash_report" event; for non-Exception objects the
		/// object's text is used for both message and stack trace.
		/// </summary>
		private static void HandleUnhandledExceptionEventHandler(object sender, UnhandledExceptionEventArgs e)
		{
			global::Android.Util.Log.Debug(Tag, "AppDomain.CurrentDomain.UnhandledException handler:");
			var value = e.ExceptionObject as System.Exception;
			if (value != null)
			{
				global::Android.Util.Log.Debug(Tag, value.Message);
				global::Android.Util.Log.Debug(Tag, value.StackTrace);
				PlatformFacade.Analytics.Event("crash_report", new Dictionary<string, string> { { "message", value.Message }, { "stack_trace", value.StackTrace } });
			}
			else
			{
				global::Android.Util.Log.Debug(Tag, e.ExceptionObject?.ToString() ?? string.Empty);
				PlatformFacade.Analytics.Event("crash_report", new Dictionary<string, string> { { "message", e.ExceptionObject?.ToString() }, { "stack_trace", e.ExceptionObject?.ToString() } });
			}
		}

		private static bool _areFacadesInitialized = false;

		/// <summary>
		/// Idempotent: the static flag lets this run only once per process, whether it is called
		/// from the application or the activity. It sets fixed engine defaults, which the activity's
		/// saved preferences then override.
		/// </summary>
		public static void InitFacadesAndServices(Context context)
		{
			if (_areFacadesInitialized)
			{
				return;
			}
			_areFacadesInitialized = true;

			Settings.Default.DevelopmentBuild = false;
			Settings.Default.Platform = Platform.Android;
			Settings.Default.PackageVersion = PackageVersion.HighResolution;
			Settings.Default.GenerateMipmaps = false;
			Settings.Default.EarlyDepthPath = true;
			Settings.Default.EarlyFragmentTestsShaderCode = false;
			Settings.Default.EnableFog = false;
			Settings.Default.MipmapsLevel = 0;
			Settings.Default.BloomDownsample = 1;
			Settings.Default.PostEffectsScale = 1f;
			Settings.Default.EnableRefraction = true;
			Settings.Default.NoBillingCache = true;
			Settings.Default.DisplayPhysicalBodies = false;
			Settings.Default.Debug = false;
			Settings.Default.UsePostProcess = false;
			Settings.Default.OverrideBloomAlpha = 0f;
			Settings.Default.OverrideBloomThreshold = 0f;
			Settings.Default.RenderStatistics = false;
			Settings.Default.MusicVolume = 0.35f;
			Settings.Default.SoundEffectVolume = 0.7f;
			Settings.Default.SoundVoiceVolume = 1f;

			RenderFactory.UseLighting = ApplicationConfig.UseLighting;
			Settings.Default.UseGameService = ApplicationConfig.UseGameService;
			Settings.Default.IsPremium = ApplicationConfig.IsPremium;
			Settings.Default.BackendApplicationProtocol = ApplicationConfig.BackendApplicationProtocol;
			Settings.Default.BackendApplicationServer = ApplicationConfig.BackendApplicationServer;
			Settings.Default.BackendApplicationName = ApplicationConfig.BackendApplicationName;
			Settings.Default.BackendApplicationKey = ApplicationConfig.BackendApplicationKey;
			Settings.Default.BillingAvaliableProducts = ApplicationConfig.BillingAvaliableProducts;
			Settings.Default.BackendUseOneUser = ApplicationConfig.BackendUseOneUser;
			Settings.Default.BackendVersion = ApplicationConfig.BackendApplicationVersion;
			Settings.Default.Edition = ApplicationConfig.Edition;
			MoonContext.Platform = new PlatformImplementation();

			BillingFacade.Init(new Moon.Framework.Platform.Billing.BillingFactory(ApplicationConfig.BillingKey));
			PlatformFacade.Init(new PlatformFactory(context, ApplicationConfig.LocalPath));

			var game = new Game();
			// Resources come from assets, from the OBB file, or, with bundles, neither is reopened
			// here.
			if (ApplicationConfig.UseAssetsFolder)
			{
				ResourceProvider.Instance.ReopenAssets(context);
			}
			else if (!ApplicationConfig.UseBundles)
			{
				ResourceProvider.Instance.ReopenObb(ApplicationFolders.GetObbPath(context));
			}

			Services.Register(game);
			Services.Register<IGame>(game);
			Services.Register(Context);
		}

		public static void InitApp(Context app)
		{
			Statistics.StartStopwatch.Start();
			Log.Instance.ErrorHandler += GameAnal_ErrorHandler;

			PlatformFacade.RewardedAd = new Moon.Framework.UnityAdsLib.UnityRewardedAd(ApplicationConfig.UnityAdsKey);

			if (InitFacadesConfig == InitFacadesConfig.Application)
			{
				InitFacadesAndServices(app);
			}
		}

		/// <summary>
		/// Maps log levels to analytics severities; anything unmatched is reported as Info.
		/// </summary>
		private static void GameAnal_ErrorHandler(object sender, MessageEventArgs e)
		{
			Severity severity = Severity.Info;
			switch (e.LogType)
			{
				case LogType.Log:
					severity = Severity.Info;
					break;
				case LogType.Warning:
					severity = Severity.Warning;
					break;
				case LogType.Error:
					severity = Severity.Error;
					break;
			}

			PlatformFacade.GameAnalytics.ErrorEvent(severity, e.Value);
		}

		private Thread.IUncaughtExceptionHandler _previousUncaughtExceptionHandler;

		public override void OnCreate()
		{
			AppDomain.CurrentDomain.UnhandledException += HandleUnhandledExceptionEventHandler;
			_previousUncaughtExceptionHandler = Thread.DefaultUncaughtExceptionHandler;
			Thread.DefaultUncaughtExceptionHandler = this;
			CrossCurrentActivity.Current.Init(this);
			InitApp(this);
		}

		/// <summary>
		/// True only when resources are meant to come from an OBB file that does not exist yet. It
		/// also sets ApplicationFolders.LocalPath, which GetObbPath relies on.
		/// </summary>
		public static bool NeedObbLoading(Context context)
		{
			if (ApplicationConfig.UseAssetsFolder)
			{
				return false;
			}
			if (ApplicationConfig.UseBundles)
			{
				return false;
			}
			ApplicationFolders.LocalPath = ApplicationConfig.LocalPath;
			return !File.Exists(ApplicationFolders.GetObbPath(context));
		}

		public override void OnConfigurationChanged(global::Android.Content.Res.Configuration newConfig)
		{
			base.OnConfigurationChanged(newConfig);
		}

		public override void OnLowMemory()
		{
			base.OnLowMemory();
		}

		public override void OnTrimMemory(TrimMemory level)
		{
			base.OnTrimMemory(level);
		}

		public override void OnTerminate()
		{
			Services.UnRegister<MoonContext>();
			Services.UnRegister<Context>();
			Services.UnRegister<Game>();
			Services.UnRegister<IGame>();

			var notMgr = (NotificationManager)GetSystemService(NotificationService);
			notMgr.Cancel(DownloadNotification.NotificationId);

			base.OnTerminate();
		}

		/// <summary>
		/// Java-side crashes are printed and reported as "crash_report_java".
		/// </summary>
		public void UncaughtException(Thread thread, Throwable ex)
		{
			ex.PrintStackTrace();
			PlatformFacade.Analytics.Event("crash_report_java", new Dictionary<string, string> { { "message", ex.Message }, { "stack_trace", ex.StackTrace } });
			_previousUncaughtExceptionHandler?.UncaughtException(thread, ex);
		}
	}
}
