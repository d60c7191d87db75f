// Stand-in for the Moon engine's script helpers: waits that end after scene time, and the scene a
// prefab shows.
using System.Collections.Generic;
using System.Linq;
using Moon.Framework.Objects.Behaviors;
using Moon.Framework.Objects.Models.Entities;
using Moon.Framework.Objects.Models.Scenes;
using Moon.Framework.Script;

namespace Moon.Framework.Objects.Models.Scripts
{
	public static class Script
	{
		private static readonly List<KeyValuePair<ScriptCommandState, float>> _waits = new List<KeyValuePair<ScriptCommandState, float>>();

		/// <summary>
		/// Completes once <paramref name="time"/> seconds of frames have run, in whichever game scene.
		/// </summary>
		public static ScriptCommandState Wait(float time)
		{
			var state = new ScriptCommandState();
			_waits.Add(new KeyValuePair<ScriptCommandState, float>(state, time));
			return state;
		}

		/// <summary>
		/// Completes once <paramref name="time"/> seconds of the scene's frames have run.
		/// </summary>
		public static ScriptCommandState Wait(BasicScene scene, float time)
		{
			var state = new ScriptCommandState();
			Timer.StartTimer(scene, (s, e) => state.IsExecuting = false, time);
			return state;
		}

		/// <summary>
		/// A scene's frame: the waits not bound to a scene count it down.
		/// </summary>
		internal static void Advance(float time)
		{
			var waits = _waits.Select(w => new KeyValuePair<ScriptCommandState, float>(w.Key, w.Value - time)).ToArray();
			_waits.Clear();
			_waits.AddRange(waits.Where(w => w.Value > 0));
			foreach (var wait in waits.Where(w => w.Value <= 0))
				wait.Key.IsExecuting = false;
		}

		/// <summary>
		/// The prefab shows the prefab scene named <paramref name="scene"/>.
		/// </summary>
		public static void SetPrefabScene(Prefab prefab, string scene)
		{
			if (prefab != null)
				prefab.PrefabScene = scene;
		}
	}
}
