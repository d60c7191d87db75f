// Stand-in for the Moon engine's log: errors and exceptions are handed to ErrorHandler's subscribers.
using System;

namespace Moon.Framework.Utilities
{
	public class Log
	{
		public static Log Instance { get; } = new Log();

		public event EventHandler<MessageEventArgs> ErrorHandler;

		public void Error(string message)
		{
			ErrorHandler?.Invoke(this, new MessageEventArgs(LogType.Error, message));
		}

		public void Exception(Exception exception, string message = null)
		{
			Error((message == null ? "" : message + ": ") + exception.GetType().Name + ": " + exception.Message);
		}
	}
}
