// Stand-in for the Moon engine's log levels.
namespace Moon.Framework.Utilities
{
	public enum LogType
	{
		Log,
		Warning,
		Error
	}
}
