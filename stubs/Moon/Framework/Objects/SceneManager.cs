// Stand-in for the Moon engine's scene manager: counts the frames it updates and runs the work queued for the update loop.
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Moon.Framework.Objects
{
	public class SceneManager
	{
		private static readonly Queue<Tuple<Action, TaskCompletionSource<bool>>> _inUpdate = new Queue<Tuple<Action, TaskCompletionSource<bool>>>();

		/// <summary>
		/// The stand-in loads no scenes, so it is never loading.
		/// </summary>
		public bool IsLoading { get; private set; }

		public int Frames { get; private set; }

		public Engine.Content.ContentBundle Content { get; } = new Engine.Content.ContentBundle();

		/// <summary>
		/// Runs the action in the next frame's update; the task completes after it.
		/// </summary>
		public static Task ExecuteInUpdateAsync(Action action, object state)
		{
			var done = new TaskCompletionSource<bool>();
			lock (_inUpdate)
			{
				_inUpdate.Enqueue(Tuple.Create(action, done));
			}
			return done.Task;
		}

		public void Update(float elapsed)
		{
			Frames++;
			Tuple<Action, TaskCompletionSource<bool>>[] queued;
			lock (_inUpdate)
			{
				queued = _inUpdate.ToArray();
				_inUpdate.Clear();
			}
			foreach (var item in queued)
			{
				item.Item1();
				item.Item2.SetResult(true);
			}
		}
	}
}
