// Stand-in for the Moon engine's state of a running command: it completes when it stops executing;
// awaitable, with a callback on completion.
using System;
using System.Runtime.CompilerServices;

namespace Moon.Framework.Script
{
	public class ScriptCommandState
	{
		private bool _executing;
		private Action _continuation;
		private Action<ScriptCommandState> _callback;

		public bool IsExecuting
		{
			get => _executing;
			set
			{
				var completed = _executing && !value;
				_executing = value;
				if (!completed)
					return;
				_callback?.Invoke(this);
				var continuation = _continuation;
				_continuation = null;
				continuation?.Invoke();
			}
		}

		public bool IsCompleted => !_executing;

		/// <summary>
		/// Called once the command completes (at once when it already has).
		/// </summary>
		public Action<ScriptCommandState> Callback
		{
			get => _callback;
			set
			{
				_callback = value;
				if (IsCompleted)
					value?.Invoke(this);
			}
		}

		public Awaiter GetAwaiter()
		{
			return new Awaiter(this);
		}

		public struct Awaiter : INotifyCompletion
		{
			private readonly ScriptCommandState _state;

			public Awaiter(ScriptCommandState state)
			{
				_state = state;
			}

			public bool IsCompleted => _state.IsCompleted;

			public void OnCompleted(Action continuation)
			{
				_state._continuation += continuation;
			}

			public void GetResult()
			{
			}
		}
	}
}
