/*
 * Wraps Unity Ads rewarded video as an awaitable call. The constructor defers SDK initialization
 * to the main activity's creation and registers this object as the listener. ShowRewardedAd resets
 * a shared result and command state, posts the show to the UI thread, and awaits the state. The
 * error and finish callbacks set the result and finish that state, which resumes the caller. The
 * result and state are single fields, so shows are meant to run one at a time.
 */
using System.Threading.Tasks;
using Android.App;
using Com.Unity3d.Ads;
using Moon.Framework.Platform;
using Moon.Framework.Platform.Ads;
using Moon.Framework.Script;
using Moon.Framework.Utilities;
using Debug = Moon.Framework.Utilities.Debug;
using Services = Moon.Framework.Platform.Services;

namespace Moon.Framework.UnityAdsLib
{
    public class UnityRewardedAd : Java.Lang.Object, IRewardedAd, IUnityAdsListener
    {
        private RewardedAdResult _result;
        private ScriptCommandState _adState;
        private string _gameId;
        private string _placementId = "rewardedVideo";

        public UnityRewardedAd(string gameId)
        {
            _gameId = gameId;
            // Initialization waits for the main activity's OnCreate because UnityAds.Initialize
            // needs the Activity, found through Services.Locate.
            ActivityEvents.Main.OnCreate += Main_OnCreate;
        }

        private void Main_OnCreate(Android.OS.Bundle obj)
        {
            UnityAds.Initialize(Services.Locate<Activity>(), _gameId, this);
        }

        public bool IsReady(string adId)
        {
            // Checks SDK-wide readiness before the placement state, so an uninitialized SDK gives
            // false without querying the placement.
            if (!UnityAds.IsReady)
            {
                return false;
            }

            return UnityAds.GetPlacementState(adId) == UnityAds.PlacementState.Ready;
        }

        public void OnUnityAdsError(UnityAds.UnityAdsError p0, string p1)
        {
            Log.Instance.Error($"unity ads error {p0.Name()}");
            // Any SDK error ends the pending show as Failed, which releases the await in
            // ShowRewardedAd.
            _result = RewardedAdResult.Failed;
            Complete();
        }

        public void OnUnityAdsFinish(string p0, UnityAds.FinishState state)
        {
            // Only Skipped counts as Failed; any other finish state for the placement is treated
            // as Success.
            if (state == UnityAds.FinishState.Skipped)
            {
                _result = RewardedAdResult.Failed;
            }
            else
            {
                _result = RewardedAdResult.Success;
            }
            Complete();
        }

        public void OnUnityAdsReady(string p0)
        {
        }

        public void OnUnityAdsStart(string p0)
        {
        }

        public async Task<RewardedAdResult> ShowRewardedAd(string id)
        {
            // Reset before each show so an earlier ad's result or finished state can't be
            // returned.
            _result = RewardedAdResult.NotAvaible;
            _adState = ScriptCommandState.New;
            _placementId = id;
            ActivityEvents.Main.InvokeInUIThread(ShowAd);
            // Suspends until Complete finishes the state from OnUnityAdsFinish or OnUnityAdsError.
            await _adState;
            // Awaits an empty action run through the scene manager's update execution before
            // returning the result.
            await Objects.SceneManager.ExecuteInUpdateAsync(() => { }, null);
            return _result;
        }

        private void ShowAd()
        {
            UnityAds.Show(Services.Locate<Activity>(), _placementId);
        }

        private void Complete()
        {
            ScriptCommandState.Finish(ref _adState);
        }
    }
}
