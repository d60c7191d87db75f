// Stand-in for the Moon engine's log message event: its level and text.
using System;

namespace Moon.Framework.Utilities
{
	public class MessageEventArgs : EventArgs
	{
		public MessageEventArgs(LogType logType, string value)
		{
			LogType = logType;
			Value = value;
		}

		public LogType LogType { get; }

		public string Value { get; }
	}
}
