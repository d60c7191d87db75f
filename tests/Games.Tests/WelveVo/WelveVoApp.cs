/*
 * Holds the single started app that the WelveVo collection shares. The constructor commits
 * preferences, creates and starts the application and one activity, then keeps a snapshot of the
 * settings the first start produced. WelveVoCollection ties this fixture to the "WelveVo" name, so
 * xunit builds it once and hands it to each test class in that collection.
 */
using System;
using Android.App;
using Android.OS;
using Android.Preferences;
using Android.Runtime;
using Moon.Framework.Utilities;
using WelveVo;
using Xunit;

namespace Games.Tests.WelveVo
{
    /// <summary>
    /// The app started once for the process, as examples/AndroidHost starts it: saved preferences,
    /// MoonApplication.OnCreate, then MainActivity's OnCreate, OnStart and OnResume.
    /// </summary>
    public sealed class WelveVoApp
    {
        /// <summary>
        /// One Instrumentation drives both the start here and the pause and resume calls made by
        /// the tests.
        /// </summary>
        public readonly Instrumentation Instrumentation = new Instrumentation();

        public WelveVoApp()
        {
            App = new MoonApplication(IntPtr.Zero, JniHandleOwnership.DoNotTransfer);
            // The preferences are committed before OnCreate so that the first start reads them in
            // place of the engine defaults.
            PreferenceManager.GetDefaultSharedPreferences(App).Edit()
                .PutString("textures_quality", "2")
                .PutString("post_process_scale", "75")
                .PutBoolean("hight_quality_bloom", false)
                .PutBoolean("multi_touch", false)
                .Commit();
            App.OnCreate();
            Activity = Start();
            var settings = Settings.Default;
            // The settings are copied into a value tuple at once, so later changes to
            // Settings.Default leave the snapshot as it was.
            SettingsAfterFirstStart = (settings.MipmapsLevel, settings.PostEffectsScale, settings.BloomDownsample, settings.MultiTouch);
        }

        public MoonApplication App { get; }

        public MainActivity Activity { get; }

        public (int MipmapsLevel, float PostEffectsScale, int BloomDownsample, bool MultiTouch) SettingsAfterFirstStart { get; }

        public MainActivity Start()
        {
            var activity = new MainActivity();
            Instrumentation.CallActivityOnCreate(activity, null);
            Instrumentation.CallActivityOnStart(activity);
            Instrumentation.CallActivityOnResume(activity);
            // Runs the messages posted during the start before the activity is handed back.
            Looper.MainLooper.RunPending();
            return activity;
        }
    }

    [CollectionDefinition("WelveVo")]
    public class WelveVoCollection : ICollectionFixture<WelveVoApp>
    {
    }
}
