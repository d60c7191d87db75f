// Stand-in for the Moon engine's progression states for analytics.
namespace Moon.Framework.Platform.Analytics
{
	public enum ProgressStatus
	{
		Start,
		Complete,
		Fail
	}
}
