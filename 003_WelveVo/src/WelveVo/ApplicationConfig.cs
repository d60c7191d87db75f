/*
 * Central static settings for the app: service and platform keys, backend and package identifiers,
 * feature switches, asset formats, locales, launch and splash appearance, and activity delegates.
 * Most members are readonly and fixed when the type initializes. PackageDefaultLocale, LocalPath,
 * the splash settings, ProfileMemory and ActivityDelegate are plain static fields, so other code
 * can reassign them at run time.
 */
using System.Collections.Generic;
using Android.Widget;
using Moon.Framework.Engine.Graphics;
using Moon.Framework.Mathematics;
using Moon.Framework.Objects;
using Moon.Framework.Objects.Models;
using Moon.Framework.Platform;
using Moon.Framework.Utilities;
using Mathematics = Moon.Framework.Mathematics;

namespace WelveVo
{
    public static class ApplicationConfig
    {
        /// <summary>
        /// Both dictionaries start empty; readonly fixes only the reference, so entries can still
        /// be added later.
        /// </summary>
        public static readonly Dictionary<string, string> AchievementsCodes = new Dictionary<string, string>();
        public static readonly Dictionary<string, string> LeaderboardsCodes = new Dictionary<string, string>();
        public static readonly bool UseGameService = false;
        public static readonly string InsightsApiKey = @"YOUR_INSIGHTS_API_KEY";
        public static readonly string FlurryApiKey = @"";
        public static readonly string AmazonAppId = @"YOUR_AMAZON_APP_ID";
        public static readonly string AmazonIdentityPoolId = @"YOUR_AMAZON_IDENTITY_POOL_ID";
        public static readonly string BackendApplicationKey = @"heroes";
        public static readonly string BackendApplicationName = @"";
        public static readonly string BackendApplicationProtocol = @"";
        public static readonly string BackendApplicationServer = @"";
        public static readonly string BackendApplicationVersion = @"v3";
        public static readonly bool BackendUseOneUser = false;
        public static readonly string PackageKey = @"heroes";
        public static readonly string PackageName = @"heroes";
        public static readonly string StartScene = @"startup_scene";
        public static readonly bool NoPremium = false;
        public static readonly bool IsPremium = false;
        public static readonly bool UsePushNotifications = false;
        public static readonly bool UseBundles = true;
        public static readonly bool UseLighting = false;
        public static readonly bool UseRenderTargets = false;
        public static readonly bool UseRgbTransforms = true;
        public static readonly string FbApplicationId = @"";
        public static readonly string FbApplicationScope = @"";
        public static readonly string VkApplicationId = @"YOUR_VK_APPLICATION_ID";
        /// <summary>
        /// The scope is one comma-separated string, not an array of permissions.
        /// </summary>
        public static readonly string VkApplicationScope = @"wall, friends, photos, groups, offline";
        /// <summary>
        /// Locales is an empty array. It is separate from PackageDefaultLocale, which is "ru", and
        /// from DefaultLocale, which is empty.
        /// </summary>
        public static readonly string[] Locales = new string[] { };
        /// <summary>
        /// Not readonly, unlike the neighbouring settings, so it can be changed after type
        /// initialization.
        /// </summary>
        public static string PackageDefaultLocale = "ru";
        public static readonly Edition Edition = Edition.Social;
        public static readonly bool CheckLicense = false;
        public static readonly bool UseAssetsFolder = false;
        public static readonly bool NoBillingCahce = false;
        public static readonly string ImageFolder = @"";
        public static readonly string BillingKey = @"YOUR_BILLING_KEY";
        public static readonly string AppodealKey = @"";
        public static readonly string UnityAdsKey = @"YOUR_UNITY_ADS_GAME_ID";
        public static readonly bool AppodealTesting = false;
        public static readonly string PushApplicationId = @"";
        public static readonly string PushApplicationTag = @"";
        /// <summary>
        /// The product list is empty here.
        /// </summary>
        public static readonly string[] BillingAvaliableProducts = new string[] { };
        public static readonly TextureCompressions TextureCompression = TextureCompressions.Pvrtc;
        public static readonly SoundEffectsFormat SoundEffectsFormat = SoundEffectsFormat.Vorbis;
        public static readonly string DefaultLocale = @"";
        /// <summary>
        /// All four byte arguments are zero; the splash background below differs only in its last
        /// argument, 255.
        /// </summary>
        public static readonly Mathematics.Color LaunchImageBackground = new Mathematics.Color((byte)(0), (byte)(0), (byte)(0), (byte)(0));
        /// <summary>
        /// Built once at type initialization: the ad delegate from DummyAdFactory comes first, then
        /// the analytics delegate from DummyAnalyticsFactory.
        /// </summary>
        public static readonly IGameActivityDelegate[] Delegates = new IGameActivityDelegate[] { new DummyAdFactory().GetAdDelegate(), new DummyAnalyticsFactory().GetAnalyticsDelegate() };
        public static bool LocalPath = false;
        public static ImageView.ScaleType SplashImageScale = ImageView.ScaleType.FitCenter;
        public static Mathematics.Color SplashBackgroundColor = new Mathematics.Color((byte)0, (byte)0, (byte)0, (byte)255);
        public static bool ProfileMemory = false;
        /// <summary>
        /// Separate from the Delegates array and reassignable, since it is not readonly.
        /// </summary>
        public static IGameActivityDelegate ActivityDelegate = new ActivityDelegate();
    }
}
