// Stand-in for the Moon engine's statistics: the stopwatch started with the process.
using System.Diagnostics;

namespace Moon.Framework.Utilities
{
	public class Statistics
	{
		public static Stopwatch StartStopwatch { get; } = new Stopwatch();
	}
}
