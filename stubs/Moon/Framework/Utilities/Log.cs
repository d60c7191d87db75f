// Stand-in for the Moon engine's log: messages go to standard error.
using System;

namespace Moon.Framework.Utilities
{
	public class Log
	{
		public static Log Instance { get; } = new Log();

		public void Error(string message)
		{
			Console.Error.WriteLine("error: " + message);
		}

		public void Exception(Exception exception, string message = null)
		{
			Console.Error.WriteLine("exception: " + message + " " + exception);
		}
	}
}
