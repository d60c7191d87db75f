// Stand-in for Xamarin.Android's Android.OS: bundles, the build version, the main thread's message queue and process ids.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Android.OS
{
	public class Bundle : Java.Lang.Object
	{
		private readonly Dictionary<string, object> _values = new Dictionary<string, object>();

		public void PutString(string key, string value)
		{
			_values[key] = value;
		}

		public void PutFloat(string key, float value)
		{
			_values[key] = value;
		}

		public override string ToString()
		{
			return "Bundle[{" + string.Join(", ", _values.Select(v => v.Key + "=" + v.Value)) + "}]";
		}
	}

	public enum BuildVersionCodes
	{
		P = 28
	}

	public static class Build
	{
		public static class VERSION
		{
			/// <summary>
			/// The stand-in device runs Android 9.
			/// </summary>
			public static BuildVersionCodes SdkInt => BuildVersionCodes.P;
		}
	}

	/// <summary>
	/// The main thread's message queue: handlers post to it and the host runs what is due.
	/// </summary>
	public class Looper : Java.Lang.Object
	{
		private readonly List<Tuple<DateTime, Action>> _queue = new List<Tuple<DateTime, Action>>();

		public static Looper MainLooper { get; } = new Looper();

		internal void Enqueue(Action action, long delayMillis)
		{
			lock (_queue)
			{
				_queue.Add(Tuple.Create(DateTime.UtcNow.AddMilliseconds(delayMillis), action));
			}
		}

		/// <summary>
		/// Runs every message that is due, including those that running ones post; returns how many ran.
		/// </summary>
		public int RunPending()
		{
			var ran = 0;
			while (true)
			{
				Tuple<DateTime, Action> message;
				lock (_queue)
				{
					message = _queue.FirstOrDefault(m => m.Item1 <= DateTime.UtcNow);
					if (message == null)
					{
						return ran;
					}
					_queue.Remove(message);
				}
				message.Item2();
				ran++;
			}
		}
	}

	public class Handler : Java.Lang.Object
	{
		public bool Post(Action action)
		{
			return PostDelayed(action, 0);
		}

		public bool PostDelayed(Action action, long delayMillis)
		{
			Looper.MainLooper.Enqueue(action, delayMillis);
			return true;
		}
	}

	public static class Debug
	{
		public class MemoryInfo : Java.Lang.Object
		{
		}
	}

	public static class Process
	{
		public static int MyPid()
		{
			return System.Diagnostics.Process.GetCurrentProcess().Id;
		}
	}
}
