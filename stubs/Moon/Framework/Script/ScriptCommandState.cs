// Stand-in for the Moon engine's state of a running command: awaitable, with a callback on completion.
using System;
using System.Runtime.CompilerServices;

namespace Moon.Framework.Script
{
	public class ScriptCommandState
	{
		private Action _continuation;
		private Action<ScriptCommandState> _callback;

		public bool IsCompleted { get; private set; }

		public bool IsExecuting => !IsCompleted;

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

		public void Complete()
		{
			if (IsCompleted)
				return;
			IsCompleted = true;
			_callback?.Invoke(this);
			_continuation?.Invoke();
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
