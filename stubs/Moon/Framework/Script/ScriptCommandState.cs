// Stand-in for the Moon engine's script command state: an awaitable that a command finishes.
using System.Runtime.CompilerServices;
using System.Threading.Tasks;

namespace Moon.Framework.Script
{
	public class ScriptCommandState
	{
		private readonly TaskCompletionSource<bool> _done = new TaskCompletionSource<bool>();

		public static ScriptCommandState New => new ScriptCommandState();

		public static void Finish(ref ScriptCommandState state)
		{
			state?._done.TrySetResult(true);
		}

		public TaskAwaiter<bool> GetAwaiter()
		{
			return _done.Task.GetAwaiter();
		}
	}
}
