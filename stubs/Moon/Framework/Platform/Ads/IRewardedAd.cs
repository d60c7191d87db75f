// Stand-in for the Moon engine's rewarded ad service.
using System.Threading.Tasks;

namespace Moon.Framework.Platform.Ads
{
	public interface IRewardedAd
	{
		bool IsReady(string adId);

		Task<RewardedAdResult> ShowRewardedAd(string id);
	}
}
