// Stand-in for the Moon engine's resource flow directions for analytics.
namespace Moon.Framework.Platform.Analytics
{
	public enum ResourceFlowType
	{
		Sink,
		Source
	}
}
