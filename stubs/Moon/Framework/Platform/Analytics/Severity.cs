// Stand-in for the Moon engine's error severities for analytics.
namespace Moon.Framework.Platform.Analytics
{
	public enum Severity
	{
		Info,
		Warning,
		Error,
		Critical,
		Debug
	}
}
