/*
 * Checks the WelveVo Android app after WelveVoApp has started it once for the "WelveVo"
 * collection. The tests cover service registrations, settings taken from saved preferences, the
 * licence result, locale choice, crash and error routing to analytics, the rewarded ad, mixer
 * pause and resume, and the back key. Every test shares the same started app, so process-wide
 * state such as Settings.Default carries over from one test to the next.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Threading;
using System.Threading.Tasks;
using Android.App;
using Android.OS;
using Android.Views;
using Moon.Framework.Objects;
using Moon.Framework.Platform;
using Moon.Framework.Platform.Analytics;
using Moon.Framework.Platform.Ads;
using Moon.Framework.Platform.Sound.Fmod;
using Moon.Framework.Utilities;
using WelveVo;
using Xunit;

namespace Games.Tests.WelveVo
{
    [Collection("WelveVo")]
    public class MainActivityTests
    {
        private readonly WelveVoApp _app;

        /// <summary>
        /// xunit passes the same WelveVoApp instance to every test class in the "WelveVo"
        /// collection.
        /// </summary>
        public MainActivityTests(WelveVoApp app)
        {
            _app = app;
        }

        [Fact]
        public void StartUpRegistersTheServicesAndTheGame()
        {
            // The activity is registered under both Activity and IApplicationActivity as one
            // object, and the game under both Game and IGame.
            Assert.IsType<MainActivity>(Services.Locate<Activity>());
            Assert.Same(Services.Locate<Activity>(), Services.Locate<IApplicationActivity>());
            var game = Services.Locate<Game>();
            Assert.NotNull(game);
            Assert.Same(game, Services.Locate<IGame>());
            Assert.Same(_app.App, Services.Locate<Android.Content.Context>());
        }

        [Fact]
        public void SavedPreferencesOverrideTheEngineDefaultsAtTheFirstStart()
        {
            // These values follow from the preferences committed before OnCreate: textures_quality
            // "2" gives 2, post_process_scale "75" gives 0.75, hight_quality_bloom false gives 0
            // and multi_touch false gives false.
            Assert.Equal((2, 0.75f, 0, false), _app.SettingsAfterFirstStart);
        }

        [Fact]
        public void TheLicenceCheckEndsRefused()
        {
            Assert.True(Settings.Default.FiledLicense);
        }

        [Fact]
        public void TheDeviceLanguageIsSelectedOnlyWhenThePackageHasIt()
        {
            var culture = CultureInfo.CurrentCulture;
            try
            {
                // ru-RU is a language the package has, so it is chosen. de-DE is not, so the
                // choice falls back to ApplicationConfig.DefaultLocale.
                CultureInfo.CurrentCulture = new CultureInfo("ru-RU");
                LocalesSelector.SelectDefaultLocale();
                Assert.Equal("ru", Settings.Default.LastSelectedLocale);

                CultureInfo.CurrentCulture = new CultureInfo("de-DE");
                LocalesSelector.SelectDefaultLocale();
                Assert.Equal(ApplicationConfig.DefaultLocale, Settings.Default.LastSelectedLocale);
            }
            finally
            {
                // The runner's culture is restored even when an assertion fails, so later tests
                // keep it.
                CultureInfo.CurrentCulture = culture;
            }
        }

        [Fact]
        public void CrashesAndLoggedErrorsGoToAnalytics()
        {
            var amazon = Assert.IsType<global::Analytics.AmazonAnalytics>(PlatformFacade.Analytics);

            // The Java default uncaught-exception handler is invoked directly with a throwable.
            // Its report becomes the last Amazon event, with an empty stack_trace.
            Java.Lang.Thread.DefaultUncaughtExceptionHandler.UncaughtException(Java.Lang.Thread.CurrentThread(), new Java.Lang.Throwable("java crash"));
            Log.Instance.Error("engine failure");

            Assert.Equal("crash_report_java {message=java crash, stack_trace=}", amazon.Events[amazon.Events.Count - 1]);
            Assert.Contains("NewErrorEvent(Error, engine failure)", GameAnalyticsSDK.GameAnalytics.Events);
        }

        [Fact]
        public void GameAnalContainerPassesEachCallToEveryAnalytics()
        {
            var firebase = Firebase.Analytics.FirebaseAnalytics.GetInstance(_app.App);
            // The container wraps Firebase, through AnalCompat, and GameAnal, and a single
            // DesignEvent call must reach both of them.
            var container = new GameAnalContainer(new List<IGameAnalytics> { new AnalCompat(new FireBaseAnal(_app.App)), new GameAnal() });

            container.DesignEvent("level_up", 3);

            // Firebase receives the event name with a bundle holding value=3, and GameAnalytics
            // records it as a design event.
            Assert.Equal("level_up Bundle[{value=3}]", firebase.Events[firebase.Events.Count - 1]);
            Assert.Equal("NewDesignEvent(level_up, 3)", GameAnalyticsSDK.GameAnalytics.Events[GameAnalyticsSDK.GameAnalytics.Events.Count - 1]);
        }

        [Fact]
        public async Task TheRewardedAdIsNotReadyAndFailsWhenNoAdIsServed()
        {
            var ad = PlatformFacade.RewardedAd;
            Assert.False(ad.IsReady("rewardedVideo"));

            // Shown from a pool thread, away from the test runner's scheduler, so the ad's continuations
            // run where the UI thread and the frame finish them, as on the app's threads.
            var shown = await Task.Factory.StartNew(() => ad.ShowRewardedAd("rewardedVideo"), CancellationToken.None, TaskCreationOptions.None, TaskScheduler.Default);
            // Running the main looper's pending messages and then one 0.01 s scene update lets the
            // ad task finish before it is checked.
            Looper.MainLooper.RunPending();
            ((MoonView)_app.Activity.ViewForPopups).RunSceneUpdate(0.01f);

            Assert.True(shown.IsCompleted);
            Assert.Equal(RewardedAdResult.Failed, await shown);
        }

        [Fact]
        public void PauseAndResumeSuspendAndResumeTheMixer()
        {
            _app.Instrumentation.CallActivityOnPause(_app.Activity);
            // Pausing the activity suspends the sound system's low-level mixer, and resuming it
            // releases the mixer again.
            Assert.True(SoundSystem.Instance.LowLevelSystem.IsSuspended);

            _app.Instrumentation.CallActivityOnResume(_app.Activity);
            Assert.False(SoundSystem.Instance.LowLevelSystem.IsSuspended);
        }

        [Fact]
        public void TheBackKeyReachesThePlatform()
        {
            var pressed = 0;
            System.EventHandler onBack = (s, e) => pressed++;
            // The handler is removed in finally so that later tests do not count presses through
            // it.
            MoonContext.Platform.BackPressed += onBack;
            try
            {
                _app.Activity.DispatchKeyEvent(new KeyEvent(KeyEventActions.Down, Keycode.Back));
                _app.Activity.DispatchKeyEvent(new KeyEvent(KeyEventActions.Up, Keycode.Back));
            }
            finally
            {
                MoonContext.Platform.BackPressed -= onBack;
            }

            // A Down and an Up event for the Back key together raise BackPressed exactly once.
            Assert.Equal(1, pressed);
        }
    }
}
