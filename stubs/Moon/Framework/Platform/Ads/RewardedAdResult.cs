// Stand-in for the Moon engine's rewarded ad outcomes.
namespace Moon.Framework.Platform.Ads
{
	public enum RewardedAdResult
	{
		Success,
		Failed,
		NotAvaible
	}
}
