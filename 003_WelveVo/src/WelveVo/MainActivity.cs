/*
 * Hosts the game as the launcher activity. OnCreate sets up analytics, the locale, license
 * checking, facades, saved settings and the MoonView, or it hands off to SplashActivity when the
 * OBB file is still missing. Lifecycle callbacks forward to ActivityEvents.Main and
 * ApplicationConfig.ActivityDelegate, and pause or resume the view and sound mixer. _view also
 * serves as a readiness flag: it stays null when OnCreate returned early, and several callbacks
 * stop at that null check. The activity registers itself in Services from OnCreate and OnStart and
 * unregisters in OnStop.
 */
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Graphics;
using Android.OS;
using Android.Preferences;
using Android.Runtime;
using Android.Views;
using Java.Lang;
using Java.Util;
using LicenseVerificationLibrary;
using LicenseVerificationLibrary.Obfuscator;
using LicenseVerificationLibrary.Policy;
using Microsoft.AppCenter;
using Microsoft.AppCenter.Analytics;
using Microsoft.AppCenter.Crashes;
using Moon.Framework.Billing;
using Moon.Framework.Objects;
using Moon.Framework.Platform;
using Moon.Framework.Platform.Analytics;
using Moon.Framework.Platform.Auth;
using Moon.Framework.Platform.Billing;
using Moon.Framework.Platform.Sound.Fmod;
using Moon.Framework.Social;
using Moon.Framework.Social.Android;
using Moon.Framework.Utilities;
using Org.Fmod;
using System;
using System.Collections.Generic;
using System.Linq;
using Activity = Android.App.Activity;

namespace WelveVo
{
	/// <summary>
	/// Because of the ConfigurationChanges list, the activity is not recreated when the
	/// orientation, locale, screen size and similar settings change. SingleTask keeps one instance
	/// of the activity.
	/// </summary>
	[Activity(Label = "@string/activity_title"
		 , MainLauncher = true
		 , Icon = "@drawable/icon"
		 , Theme = "@style/splashScreenTheme"
		 , ScreenOrientation = ScreenOrientation.SensorLandscape
		 , LaunchMode = LaunchMode.SingleTask
		 , ConfigurationChanges = ConfigChanges.Mcc
			| ConfigChanges.Mnc
			| ConfigChanges.Locale
			| ConfigChanges.Touchscreen
			| ConfigChanges.Keyboard
			| ConfigChanges.KeyboardHidden
			| ConfigChanges.Navigation
			| ConfigChanges.Orientation
			| ConfigChanges.ScreenLayout
			| ConfigChanges.UiMode
			| ConfigChanges.ScreenSize
			| ConfigChanges.SmallestScreenSize
			| ConfigChanges.FontScale
		 , MultiProcess = false
		 , HardwareAccelerated = true)]
	public class MainActivity : Activity, ISurfaceHolderCallback, IApplicationActivity, IGameServiceActivity, IUIActivity
	{
		/// <summary>
		/// Created in OnCreate and released in OnDestroy. It stays null if the license setup threw
		/// or OnCreate returned early.
		/// </summary>
		private LicenseChecker _checker;

		public static bool IsTablet(Android.Content.Context context)
		{
			// Masks out the screen-size bits, so Large and XLarge screens count as tablets and
			// Small and Normal screens do not.
			return (context.Resources.Configuration.ScreenLayout & Android.Content.Res.ScreenLayout.SizeMask) >= Android.Content.Res.ScreenLayout.SizeLarge;
		}

		/// <summary>
		/// Overrides a setting only when its key exists in the shared preferences, so absent keys
		/// keep the defaults set by InitFacadesAndServices. textures_quality and post_process_scale
		/// are stored as strings, and Convert.ToInt32 throws on text that is not numeric.
		/// </summary>
		public void TryLoadSettings()
		{
			var preferences = PreferenceManager.GetDefaultSharedPreferences(this);

			if (preferences.Contains("textures_quality"))
			{
				Settings.Default.MipmapsLevel = System.Convert.ToInt32(preferences.GetString("textures_quality", "1"));
			}
			if (preferences.Contains("enable_early_depth_path"))
			{
				Settings.Default.EarlyDepthPath = preferences.GetBoolean("enable_early_depth_path", true);
			}
			if (preferences.Contains("enable_fog"))
			{
				Settings.Default.EnableFog = preferences.GetBoolean("enable_fog", true);
			}
			if (preferences.Contains("generate_mipmaps"))
			{
				Settings.Default.GenerateMipmaps = preferences.GetBoolean("generate_mipmaps", false);
			}
			if (preferences.Contains("enable_post_process"))
			{
				Settings.Default.UsePostProcess = preferences.GetBoolean("enable_post_process", true);
			}
			if (preferences.Contains("enable_refraction"))
			{
				Settings.Default.EnableRefraction = preferences.GetBoolean("enable_refraction", true);
			}
			if (preferences.Contains("hight_quality_bloom"))
			{
				// A true value gives a downsample of 1 and a false value gives 0.
				Settings.Default.BloomDownsample = preferences.GetBoolean("hight_quality_bloom", true) ? 1 : 0;
			}
			if (preferences.Contains("post_process_scale"))
			{
				var value = preferences.GetString("post_process_scale", "100");
				// The stored value is a percentage: "75" becomes 0.75f, and the float divisor
				// avoids integer division.
				Settings.Default.PostEffectsScale = System.Convert.ToInt32(value) / 100.0f;
			}
			if (preferences.Contains("multi_touch"))
			{
				Settings.Default.MultiTouch = preferences.GetBoolean("multi_touch", true);
			}
		}

		public void HideSystemUI()
		{
			// The Immersive flag needs API level 19. On older devices nothing changes here, and
			// only the fullscreen window flag from OnCreate applies.
			if ((int)Build.VERSION.SdkInt >= 19)
			{
				var flags = SystemUiFlags.LowProfile | SystemUiFlags.HideNavigation | SystemUiFlags.Fullscreen | SystemUiFlags.LayoutHideNavigation | SystemUiFlags.LayoutFullscreen | SystemUiFlags.Immersive;
				Window.DecorView.SystemUiVisibility = flags;
			}
		}

		public override void OnWindowFocusChanged(bool hasFocus)
		{
			base.OnWindowFocusChanged(hasFocus);

			if (hasFocus)
			{
				// Hides the system bars again one second after focus returns, for example after a
				// dialog closes.
				_handler.PostDelayed(HideSystemUI, 1000);
			}
		}

		/// <summary>
		/// The window feature must be requested before SetContentView. When the OBB is missing, the
		/// method returns before the license check, FMOD setup and view creation, which leaves
		/// _view null.
		/// </summary>
		protected override void OnCreate(Bundle bundle)
		{
			base.OnCreate(bundle);

			var gameAnals = new List<IGameAnalytics>();
			var gameAnal = new GameAnal();
			gameAnals.Add(new AnalCompat(new FireBaseAnal(this)));
			gameAnals.Add(gameAnal);
			GameAnalyticsSDK.GameAnalytics.Initialize(this, GameAnalyticsSDK.GA_Config.Json);
			PlatformFacade.GameAnalytics = new GameAnalContainer(gameAnals);

			if (!string.IsNullOrEmpty(ApplicationConfig.InsightsApiKey))
			{
				AppCenter.Start(ApplicationConfig.InsightsApiKey, typeof(Crashes), typeof(global::Microsoft.AppCenter.Analytics.Analytics));
			}

			LocalesSelector.SelectDefaultLocale();

			RequestWindowFeature(WindowFeatures.NoTitle);
			Window.SetFlags(WindowManagerFlags.Fullscreen, WindowManagerFlags.Fullscreen);

			if (MoonApplication.NeedObbLoading(this))
			{
				StartActivity(typeof(SplashActivity));
				Finish();
				return;
			}

			try
			{
				// If the fmod native library fails to load, the failure is logged and startup
				// continues.
				JavaSystem.LoadLibrary("fmod");
			}
			catch (UnsatisfiedLinkError e)
			{
				Log.Instance.Exception(e);
			}
			var amazon = Android.Provider.Settings.Secure.GetString(ApplicationContext.ContentResolver, Android.Provider.Settings.Secure.AndroidId);
			// The flag is cleared before the check starts, and LicenseCheckerCallback sets it
			// later from the result.
			Settings.Default.FiledLicense = false;
			try
			{
				// If license setup throws, the error is only logged and _checker may stay null,
				// which is why OnDestroy uses ?. on it.
				var serverManagedPolicy = new ServerManagedPolicy(this, new AesObfuscator(_licenseCheckSalt, PackageName, amazon));
				_checker = new LicenseChecker(this, serverManagedPolicy, ApplicationConfig.BillingKey);
				_checker.CheckAccess(new LicenseCheckerCallback(this, _checker));
			}
			catch (System.Exception e)
			{
				Log.Instance.Exception(e);
			}
			// These registrations are repeated in OnStart, because OnStop removes them.
			Services.Register<Activity>(this);
			Services.Register<IGameServiceActivity>(this);
			Services.Register<IApplicationActivity>(this);
			ApplicationConfig.ActivityDelegate.OnCreate(this);

			if (!string.IsNullOrEmpty(ApplicationConfig.VkApplicationId))
			{
				SocialFacade.Init(new SocialFactoryVk(this, new ServiceData
				{
					ClientId = ApplicationConfig.VkApplicationId,
					Scope = ApplicationConfig.VkApplicationScope
				}));
			}

			FMOD.Init(this);
			if (ApplicationConfig.ProfileMemory)
			{
				ProfileMemoryAction();
			}

			PlatformFacade.DisplayNativeBuildInAd = DisplayNativeBuildInAd;

			// Runs the one-time setup only when configured for the activity. Setting None keeps a
			// later OnCreate from entering this branch again.
			if (MoonApplication.InitFacadesConfig == InitFacadesConfig.Activity)
			{
				MoonApplication.InitFacadesConfig = InitFacadesConfig.None;
				MoonApplication.InitFacadesAndServices(this.ApplicationContext);
			}
			// Runs after InitFacadesAndServices, so saved preferences override its fixed defaults.
			TryLoadSettings();

			_view = new MoonView(this);
			// The activity receives the surface callbacks, but its SurfaceCreated, SurfaceChanged
			// and SurfaceDestroyed methods are empty.
			_view.Holder.AddCallback(this);
			SetContentView(_view);

			if (!string.IsNullOrEmpty(ApplicationConfig.AmazonAppId) && !string.IsNullOrEmpty(ApplicationConfig.AmazonIdentityPoolId))
			{
				PlatformFacade.Analytics = new global::Analytics.AmazonAnalytics(ApplicationConfig.AmazonAppId, ApplicationConfig.AmazonIdentityPoolId);
			}

			GSAuth.Instance = new GSAuth();

			ActivityEvents.Main.InvokeOnCreate(bundle);

			Window.AddFlags(WindowManagerFlags.KeepScreenOn);
		}

		public override bool DispatchTouchEvent(MotionEvent ev)
		{
			// Every touch event goes to the view and returning true stops normal dispatch. Thread
			// here is Java.Lang.Thread, so the UI thread sleeps 15 ms per event.
			_view.OnTouch(_view, ev);
			Thread.Sleep(15);
			return true;
		}

		public override bool DispatchGenericMotionEvent(MotionEvent e)
		{
			// Motion events reach the gamepad listener first and then go through normal dispatch.
			GamepadViewListener.Instance.OnGenericMotionEvent(e);
			return base.DispatchGenericMotionEvent(e);
		}

		public override bool DispatchKeyEvent(KeyEvent e)
		{
			// Only Down and Up actions reach the gamepad listener, while every key event still
			// goes to the base dispatch.
			if (e.Action == KeyEventActions.Down)
			{
				GamepadViewListener.Instance.OnKeyDown(e.KeyCode, e);
			}
			if (e.Action == KeyEventActions.Up)
			{
				GamepadViewListener.Instance.OnKeyUp(e.KeyCode, e);
			}

			return base.DispatchKeyEvent(e);
		}

		private void DisplayNativeBuildInAd(string s)
		{
		}

		protected override void OnDestroy()
		{
			base.OnDestroy();

			ActivityEvents.Main.InvokeOnDestroy();

			// When OnCreate returned early, the view, FMOD and the delegate were never set up, so
			// their teardown is skipped.
			if (_view == null)
			{
				return;
			}
			FMOD.Close();
			ApplicationConfig.ActivityDelegate.OnDestroy(this);

			_checker?.OnDestroy();
		}

		private const string Tag = "WelveVo";

		private void ProfileMemoryAction()
		{
		}

		protected override void OnPause()
		{
			base.OnPause();
			ActivityEvents.Main.InvokeOnPause();
			if (_view == null)
			{
				return;
			}

			_view.OnPause();
			// The mixer is suspended on pause and resumed in OnResume.
			SoundSystem.Instance.LowLevelSystem.mixerSuspend();

			var game = Services.Locate<Game>();
			if (game?.MoonContext?.SceneManager != null)
			{
				// Suspended is not raised while a scene is loading.
				if (MoonContext.Platform.Suspended != null && !game.MoonContext.SceneManager.IsLoading)
				{
					MoonContext.Platform.Suspended(null, EventArgs.Empty);
				}

				// Ten updates of 0.01 each advance the scene by 0.1 after Suspended and before the
				// delegate's OnPause.
				for (int i = 0; i < 10; i++)
				{
					_view.RunSceneUpdate(0.01f);
				}
			}

			ApplicationConfig.ActivityDelegate.OnPause(this);
		}

		protected override void OnResume()
		{
			base.OnResume();
			ActivityEvents.Main.InvokeOnResume();
			if (_view == null)
			{
				return;
			}

			_view.OnResume();
			SoundSystem.Instance.LowLevelSystem.mixerResume();

			var game = Services.Locate<Game>();
			if (game?.MoonContext?.SceneManager != null)
			{
				if (MoonContext.Platform.Resumed != null && !game.MoonContext.SceneManager.IsLoading)
				{
					// Resumed is not raised while a scene is loading, which matches OnPause.
					MoonContext.Platform.Resumed(null, EventArgs.Empty);
				}
			}

			ApplicationConfig.ActivityDelegate.OnResume(this);

			if (_view.Renderer.IsLoaded)
			{
				// Resource id 0 removes the background, but only after the renderer has loaded.
				_view.SetBackgroundResource(0);
			}
		}

		/// <summary>
		/// Reused by GetAvaliableRam on each call, which fills it in place.
		/// </summary>
		private readonly ActivityManager.MemoryInfo _memoryInfo = new ActivityManager.MemoryInfo();
		private readonly Handler _h = new Handler();
		/// <summary>
		/// The three handlers are created when the activity is constructed and use that thread's
		/// looper. Other code reaches _uiHandler through GetUIHandler.
		/// </summary>
		private readonly Handler _uiHandler = new Handler();
		private MoonView _view;
		private Handler _handler = new Handler();

		public Handler GetUIHandler()
		{
			return _uiHandler;
		}

		private float GetAvaliableRam()
		{
			((ActivityManager)GetSystemService(Context.ActivityService)).GetMemoryInfo(_memoryInfo);
			// 1000000f × 1.048576f equals 1,048,576 (2^20), so the result is in MiB. For example,
			// 2,097,152 bytes gives 2.0.
			return _memoryInfo.AvailMem / (1000000f * 1.048576f);
		}

		private float GetJavaRam()
		{
			return Java.Lang.Runtime.GetRuntime().TotalMemory() / (1000000f * 1.048576f);
		}

		private Android.OS.Debug.MemoryInfo GetProcessInfo()
		{
			// Index 0 is used because exactly one process id is passed in.
			return ((ActivityManager)GetSystemService(Context.ActivityService)).GetProcessMemoryInfo(new int[] { Android.OS.Process.MyPid() })[0];
		}

		private float GetNetRam()
		{
			// Passing false means no collection is forced before the managed heap size is read.
			return System.GC.GetTotalMemory(false) / (1000000f * 1.048576f);
		}

		protected override void OnStart()
		{
			base.OnStart();

			// OnStart runs each time the activity becomes visible, so these registrations undo the
			// removals made in OnStop.
			Services.Register<Activity>(this);
			Services.Register<IGameServiceActivity>(this);
			Services.Register<IApplicationActivity>(this);

			ActivityEvents.Main.InvokeOnStart();

			ApplicationConfig.ActivityDelegate.OnStart(this);

			_ = _view;
		}

		protected override void OnStop()
		{
			base.OnStop();
			ApplicationConfig.ActivityDelegate.OnStop(this);

			// The ActivityEvents stop event fires even when _view is null, but the unregistering
			// below does not.
			ActivityEvents.Main.InvokeOnStop();

			if (_view == null)
			{
				return;
			}

			_ = PlatformFacade.Avaliable;

			Services.UnRegister<Activity>();
			Services.UnRegister<IGameServiceActivity>();
			Services.UnRegister<IApplicationActivity>();
		}

		private static readonly byte[] _licenseCheckSalt = { 1, 2, 3, 4, 5, 6, 7, 8, 9, 10, 11, 12, 13, 14, 15, 16, 17, 18, 19, 20 };

		public override void OnBackPressed()
		{
			// The back press is swallowed in the TemplateFreemium edition. No edition calls the
			// base method, so Back never closes the activity by default and only raises
			// BackPressed.
			if (ApplicationConfig.Edition == Edition.TemplateFreemium)
			{
				return;
			}

			if (_view == null)
			{
				return;
			}

			if (MoonContext.Platform.BackPressed != null)
			{
				MoonContext.Platform.BackPressed(null, EventArgs.Empty);
			}
		}

		public void SurfaceChanged(ISurfaceHolder holder, Android.Graphics.Format format, int width, int height)
		{
		}

		public void SurfaceCreated(ISurfaceHolder holder)
		{
		}

		public void SurfaceDestroyed(ISurfaceHolder holder)
		{
		}

		/// <summary>
		/// Assigned by other code and invoked from OnActivityResult, but only when _view exists.
		/// </summary>
		public System.Action<int, Result, Android.Content.Intent> ActivityResult { get; set; }

		public View ViewForPopups
		{
			get { return _view; }
		}

		public Activity CatsToActivity()
		{
			return this;
		}

		protected override void OnActivityResult(int requestCode, Result resultCode, Android.Content.Intent data)
		{
			// ActivityEvents.Main receives every result, even before the _view check.
			ActivityEvents.Main.InvokeOnActivityResult(requestCode, resultCode, data);

			if (_view == null)
			{
				return;
			}

			if (ActivityResult != null)
			{
				ActivityResult(requestCode, resultCode, data);
			}

			_ = PlatformFacade.Avaliable;
		}

		public override void OnRequestPermissionsResult(int requestCode, string[] permissions, [GeneratedEnum] Permission[] grantResults)
		{
			// Runtime permissions start at API level 23. On level 22 or lower, the results are not
			// forwarded.
			if ((int)Build.VERSION.SdkInt > 22)
			{
				ActivityEvents.Main.InvokeRequestPermissionResult(requestCode, permissions, grantResults);
			}
		}
	}
}
