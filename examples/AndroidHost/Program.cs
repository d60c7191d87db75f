// Does Android's part for 003_WelveVo: writes the saved preferences, creates MoonApplication and
// MainActivity, drives the lifecycle with a touch, a key and the back key, and prints what the app did.
// Arguments key=value override the preferences it writes (true/false are stored as booleans).
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.OS;
using Android.Preferences;
using Android.Runtime;
using Android.Views;
using Moon.Framework.Objects;
using Moon.Framework.Platform;
using Moon.Framework.Platform.Sound.Fmod;
using Moon.Framework.Utilities;
using WelveVo;

/// <summary>
/// Drives each lifecycle call in the order Android would: preferences, application, activity, then
/// start, resume, input, pause, stop and destroy, printing what it sees after each step.
/// </summary>
internal static class Program
{
	/// <summary>
	/// Shared by every lifecycle call so that the activity's OnCreate, OnStart, OnResume, OnPause,
	/// OnStop and OnDestroy are reached through Android's own dispatch rather than called directly.
	/// </summary>
	private static readonly Instrumentation Instrumentation = new Instrumentation();

	private static void Main(string[] args)
	{
		var preferences = new Dictionary<string, string>
		{
			["textures_quality"] = "2",
			["enable_early_depth_path"] = "false",
			["enable_fog"] = "true",
			["generate_mipmaps"] = "true",
			["enable_post_process"] = "true",
			["enable_refraction"] = "false",
			["hight_quality_bloom"] = "false",
			["post_process_scale"] = "75",
			["multi_touch"] = "false"
		};
		// The split is limited to two parts, so any further '=' stays in the value: "a=b=c" sets
		// key "a" to "b=c". Each argument needs an '=' for arg[1] to exist. A repeated key keeps
		// its last value, because the indexer overwrites.
		foreach (var arg in args.Select(a => a.Split(new[] { '=' }, 2)))
		{
			preferences[arg[0]] = arg[1];
		}

		// The application is built on a zero handle with DoNotTransfer, so no existing Java object
		// is wrapped or taken over.
		var app = new MoonApplication(IntPtr.Zero, JniHandleOwnership.DoNotTransfer);
		// The preferences are committed before MoonApplication.OnCreate runs, so they are in place
		// when it starts.
		var editor = PreferenceManager.GetDefaultSharedPreferences(app).Edit();
		foreach (var preference in preferences)
		{
			// bool.TryParse ignores case, so "true" and "False" are stored as booleans, while "75"
			// or "2" fail to parse and are stored as strings.
			if (bool.TryParse(preference.Value, out var flag))
			{
				editor.PutBoolean(preference.Key, flag);
			}
			else
			{
				editor.PutString(preference.Key, preference.Value);
			}
		}
		// Commit writes synchronously, so the values are stored before the next line runs.
		editor.Commit();
		Console.WriteLine("preferences written: " + string.Join(", ", preferences.Select(p => p.Key + "=" + p.Value)));

		Step("MoonApplication.OnCreate", app.OnCreate);
		var activity = new MainActivity();
		Step("MainActivity.OnCreate", () => Instrumentation.CallActivityOnCreate(activity, null));

		var settings = Settings.Default;
		Console.WriteLine($"  settings: MipmapsLevel={settings.MipmapsLevel} EarlyDepthPath={settings.EarlyDepthPath} EnableFog={settings.EnableFog} GenerateMipmaps={settings.GenerateMipmaps} UsePostProcess={settings.UsePostProcess} EnableRefraction={settings.EnableRefraction} BloomDownsample={settings.BloomDownsample} PostEffectsScale={settings.PostEffectsScale} MultiTouch={settings.MultiTouch} LastSelectedLocale=\"{settings.LastSelectedLocale}\"");
		Console.WriteLine("  licence: " + (settings.FiledLicense ? "refused (FiledLicense=True)" : "not refused (FiledLicense=False)"));
		var game = Services.Locate<Game>();
		Console.WriteLine("  plug-in registrators found: " + (game.Registrators.Count == 0 ? "none" : string.Join(", ", game.Registrators.Select(r => r.GetType().FullName))));
		// These handlers are added before OnStart, so suspend, resume and back events raised by
		// the later steps are printed as they happen.
		MoonContext.Platform.Suspended += (s, e) => Console.WriteLine("  platform: Suspended");
		MoonContext.Platform.Resumed += (s, e) => Console.WriteLine("  platform: Resumed");
		MoonContext.Platform.BackPressed += (s, e) => Console.WriteLine("  platform: BackPressed");

		Step("OnStart", () => Instrumentation.CallActivityOnStart(activity));
		// The registered services are printed here and again after OnStop, so the two lists can be
		// compared.
		PrintServices();
		Step("OnResume", () => Instrumentation.CallActivityOnResume(activity));
		var view = (MoonView)activity.ViewForPopups;
		Console.WriteLine($"  renderer loaded: {view.Renderer.IsLoaded}, splash background removed: {view.BackgroundResource == 0}");

		var rewardedAd = Moon.Framework.Platform.PlatformFacade.RewardedAd;
		Console.WriteLine("  rewarded ad ready: " + rewardedAd.IsReady("rewardedVideo"));
		var shown = rewardedAd.ShowRewardedAd("rewardedVideo");
		Looper.MainLooper.RunPending();

		// A single Down event at (640, 360) is sent, with no matching Up.
		Step("touch", () => activity.DispatchTouchEvent(MotionEvent.Obtain(0, 0, MotionEventActions.Down, 640, 360, MetaState.None)));
		Step("key ButtonA", () =>
		{
			activity.DispatchKeyEvent(new KeyEvent(KeyEventActions.Down, Keycode.ButtonA));
			activity.DispatchKeyEvent(new KeyEvent(KeyEventActions.Up, Keycode.ButtonA));
		});
		// The back key is sent as a down/up pair, like ButtonA, and any BackPressed it raises is
		// printed by the handler above.
		Step("back key", () =>
		{
			activity.DispatchKeyEvent(new KeyEvent(KeyEventActions.Down, Keycode.Back));
			activity.DispatchKeyEvent(new KeyEvent(KeyEventActions.Up, Keycode.Back));
		});
		Step("OnPause", () => Instrumentation.CallActivityOnPause(activity));
		Console.WriteLine($"  mixer suspended: {SoundSystem.Instance.LowLevelSystem.IsSuspended}");
		Console.WriteLine($"  frames run: {game.MoonContext.SceneManager.Frames}, touches handled: {view.TouchesHandled}");
		// IsCompleted is checked first, so reading Result never waits on an ad that has not
		// finished.
		Console.WriteLine("  rewarded ad shown: " + (shown.IsCompleted ? shown.Result.ToString() : "still waiting"));
		Step("OnStop", () => Instrumentation.CallActivityOnStop(activity));
		PrintServices();
		Step("OnDestroy", () => Instrumentation.CallActivityOnDestroy(activity));

		Console.WriteLine("analytics events:");
		Print("AppCenter", Microsoft.AppCenter.AppCenter.Events);
		Print("Firebase", Firebase.Analytics.FirebaseAnalytics.GetInstance(app).Events);
		Print("GameAnalytics", GameAnalyticsSDK.GameAnalytics.Events);
		// Falls back to an empty list when the platform analytics is not AmazonAnalytics, so Print
		// always gets a sequence.
		Print("Amazon", (Moon.Framework.Platform.PlatformFacade.Analytics as Analytics.AmazonAnalytics)?.Events ?? new List<string>());
	}

	/// <summary>
	/// Runs one step as Android would, then the main thread's queued messages.
	/// </summary>
	private static void Step(string name, Action step)
	{
		Console.WriteLine(name);
		step();
		// Draining the main looper after each step lets work posted during that step finish before
		// the next step starts.
		Looper.MainLooper.RunPending();
	}

	private static void PrintServices()
	{
		var services = new Dictionary<string, object>
		{
			["Activity"] = Services.Locate<Activity>(),
			["IGameServiceActivity"] = Services.Locate<IGameServiceActivity>(),
			["IApplicationActivity"] = Services.Locate<IApplicationActivity>(),
			["Context"] = Services.Locate<Android.Content.Context>(),
			["Game"] = Services.Locate<Game>(),
			["IGame"] = Services.Locate<IGame>(),
			["MoonContext"] = Services.Locate<MoonContext>()
		};
		// Services that are not registered are left out; for the rest, only the type name is
		// printed.
		Console.WriteLine("  services registered: " + string.Join(", ", services.Where(s => s.Value != null).Select(s => s.Key + "=" + s.Value.GetType().Name)));
	}

	private static void Print(string analytics, IEnumerable<string> events)
	{
		foreach (var e in events)
		{
			Console.WriteLine("  " + analytics + ": " + e);
		}
	}
}
