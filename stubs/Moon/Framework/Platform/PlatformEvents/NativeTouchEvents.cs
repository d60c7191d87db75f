// Stand-in for the Moon engine's native touch events: the platform hands each touch, under the
// lock, to the one handler set.
using System;
using Moon.Framework.Platform.Input;

namespace Moon.Framework.Platform.PlatformEvents
{
	public class NativeTouchEvents
	{
		private Action<TouchArgs> _handler;

		public object SyncLock { get; } = new object();

		public void SetNativeTouchHandler(Action<TouchArgs> handler)
		{
			lock (SyncLock)
			{
				_handler = handler;
			}
		}

		/// <summary>
		/// Called by the platform for each touch.
		/// </summary>
		public void Touch(TouchArgs args)
		{
			lock (SyncLock)
			{
				_handler?.Invoke(args);
			}
		}
	}
}
