// Stand-in for the Moon engine's log: errors and exceptions are handed to ErrorHandler's subscribers,
// messages and warnings to MessageHandler's.
using System;

namespace Moon.Framework.Utilities
{
	public class Log
	{
		public static Log Instance { get; } = new Log();

		public event EventHandler<MessageEventArgs> ErrorHandler;

		/// <summary>
		/// Told of messages and warnings.
		/// </summary>
		public event EventHandler<MessageEventArgs> MessageHandler;

		public void Message(string message)
		{
			MessageHandler?.Invoke(this, new MessageEventArgs(LogType.Log, message));
		}

		public void Warning(string message)
		{
			MessageHandler?.Invoke(this, new MessageEventArgs(LogType.Warning, message));
		}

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
