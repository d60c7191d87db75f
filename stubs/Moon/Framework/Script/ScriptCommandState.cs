// Stand-in for the Moon engine's script command state: an awaitable that a command finishes; it
// runs until it stops executing, with a callback on completion.
using System;
using System.Runtime.CompilerServices;

namespace Moon.Framework.Script
{
	public class ScriptCommandState
	{
		private bool _executing = true;
		private Action _continuation;
		private Action<ScriptCommandState> _callback;

		public static ScriptCommandState New => new ScriptCommandState();

		/// <summary>
		/// A state that has already completed.
		/// </summary>
		public static ScriptCommandState Empty => new ScriptCommandState { IsExecuting = false };

		public static void Finish(ref ScriptCommandState state)
		{
			if (state != null)
				state.IsExecuting = false;
		}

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
