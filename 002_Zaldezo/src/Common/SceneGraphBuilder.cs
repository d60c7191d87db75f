using System.Collections.Generic;
using System.Linq;
using Moon.Framework.Mathematics;
using Moon.Framework.Mathematics.Geometry;
using Moon.Framework.Objects.Models.Abstracts;
using Moon.Framework.Objects.Models.Scenes;
using Zaldezo.Scenes;

namespace Zaldezo.Common
{
	/// <summary>
	/// Builds the scene's walk and rails graphs: the options of the scene and of its objects that
	/// are graph modifiers run in their priority order, each with the sources modifiers.
	/// </summary>
	public class SceneGraphBuilder
	{
		private readonly GameScene _scene;

		public SceneGraphBuilder(GameScene scene)
		{
			_scene = scene;
		}

		public SceneGraph Graph { get; private set; } = new SceneGraph(0.05f, 1);

		public SceneGraph RailsGraph { get; private set; } = new SceneGraph(0.05f, 1);

		/// <summary>
		/// Counts the numbered triggers while the graph is built.
		/// </summary>
		public int TriggersIndex { get; set; }

		public List<Edge> Obstacles { get; set; } = new List<Edge>();

		public List<Edge> Walks { get; set; } = new List<Edge>();

		public void Load()
		{
			Graph = new SceneGraph(0.05f, 1);
			RailsGraph = new SceneGraph(0.05f, 1);
			TriggersIndex = 0;

			var owners = new List<KeyValuePair<object, object>> { new KeyValuePair<object, object>(_scene, _scene.BehaviorOptions) };
			_scene.Foreach(o => owners.Add(new KeyValuePair<object, object>(o, (o as VisualObject)?.BehaviorOptions)));

			var sources = owners.Select(o => o.Value).OfType<IGraphSourcesModifier>()
				.OrderBy(m => m.GetSourcesModifierProprity()).ToList();
			var modifiers = owners.Where(o => o.Value is IGraphModifier)
				.OrderBy(o => ((IGraphModifier) o.Value).GetModifierProprity()).ToList();

			foreach (var modifier in modifiers)
			{
				((IGraphModifier) modifier.Value).ProcessGraph(new GraphModifierArgs
				{
					Builder = this,
					Scene = _scene,
					Sender = modifier.Key,
					SourcesModifier = sources
				});
			}
		}

		/// <summary>
		/// Draws the enabled arcs, the disabled ones in red, and the walls.
		/// </summary>
		public void EditorRender(EditorRenderArgs e)
		{
			foreach (var arc in Graph.Arcs.Concat(RailsGraph.Arcs))
			{
				e.Canvas.FillArrow(arc.Enabled ? Color.White : Color.Red, arc.A.Position, arc.B.Position, 2);
			}

			foreach (var obstacle in Obstacles)
			{
				e.Canvas.FillArrow(Color.Red, obstacle.A, obstacle.B, 1);
			}
		}
	}
}
