// Stand-in for the Moon engine's scene: layers of objects, lookup, time scale, the per-frame update
// of behaviours, update objects, timers, animations and physics, and the behaviour events.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Moon.Framework.Objects.Models.Abstracts;
using Moon.Framework.Objects.Models.Scripting;

namespace Moon.Framework.Objects.Models.Scenes
{
	public class BasicScene
	{
		private readonly List<BasicObject> _updateObjects = new List<BasicObject>();
		private float _timeScale = 1;

		public BasicScene()
		{
			Layers = new LayersCollection(this);
		}

		public string Name { get; set; }

		public DataPackage Package { get; set; }

		public LayersCollection Layers { get; }

		public BehaviorEventsManager BehaviorEventsManager { get; } = new BehaviorEventsManager();

		/// <summary>
		/// Scaled duration of the last frame.
		/// </summary>
		public float LastUpdateTime { get; private set; }

		public float GetTimeScale()
		{
			return _timeScale;
		}

		public void SetTimeScale(float scale)
		{
			_timeScale = scale;
		}

		public void AddUpdateObject(BasicObject item)
		{
			if (!_updateObjects.Contains(item))
				_updateObjects.Add(item);
		}

		public void RemoveUpdateObject(BasicObject item)
		{
			_updateObjects.Remove(item);
		}

		public IEnumerable<VisualObject> AllObjects()
		{
			foreach (var layer in Layers.ToArray())
			{
				foreach (var item in Descendants(layer))
					yield return item;
			}
		}

		private static IEnumerable<VisualObject> Descendants(VisualObject parent)
		{
			foreach (var child in parent.Childs.ToArray())
			{
				yield return child;
				foreach (var item in Descendants(child))
					yield return item;
			}
		}

		public VisualObject FindObjectByName(string name)
		{
			return AllObjects().FirstOrDefault(o => o.Name == name);
		}

		public IEnumerable<VisualObject> FindObjectsByTags(string tag)
		{
			return AllObjects().Where(o => o.Tags.Contains(tag)).ToArray();
		}

		/// <summary>
		/// Finds a layer by its names from the top, separated by '/'.
		/// </summary>
		public Layer FindLayerByPath(string path)
		{
			VisualObject current = null;
			foreach (var part in path.Split('/'))
			{
				var items = current == null ? Layers.Cast<VisualObject>() : current.Childs;
				current = items.FirstOrDefault(l => l.Name == part);
				if (current == null)
					return null;
			}
			return current as Layer;
		}

		/// <summary>
		/// One frame: behaviours are loaded on their first frame, then updated; then the update
		/// objects run with the scaled time.
		/// </summary>
		public virtual void Update(float time)
		{
			var scaled = time * _timeScale;
			LastUpdateTime = scaled;
			foreach (var item in AllObjects())
			{
				if (!(item.BehaviorInstance is BasicBehavior behavior))
					continue;
				if (!behavior.Loaded)
				{
					behavior.Loaded = true;
					(behavior as ILoadBehavior)?.Load(new LoadArgs { Sender = item });
				}
				(behavior as IUpdateBehavior)?.Update(new UpdateArgs { Time = scaled });
				(behavior as IUpdateFrameBehavior)?.UpdateFrame();
			}
			foreach (var item in _updateObjects.ToArray())
			{
				if (_updateObjects.Contains(item))
					item.Update(scaled);
			}
		}

		public class LayersCollection : Collection<Layer>
		{
			private readonly BasicScene _scene;

			public LayersCollection(BasicScene scene)
			{
				_scene = scene;
			}

			protected override void InsertItem(int index, Layer item)
			{
				item.Scene = _scene;
				base.InsertItem(index, item);
			}
		}
	}
}
