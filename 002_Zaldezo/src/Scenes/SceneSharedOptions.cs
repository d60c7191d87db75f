/*
 * Turns the spline layers of a scene into walk, ladder and rails graphs, and supplies the editor
 * preview of that graph. ProcessGraph runs as a graph modifier at WalkPlatforms priority and
 * gathers rails, pipes and ladder splines into per-call argument objects. It lets each sources
 * modifier add to the pipes set, then builds walk and ladder arcs from pipes and ladders, and
 * rails arcs from rails. Those argument fields hold data only during one ProcessGraph call.
 * CreateBuilder replaces the stored builder on each call, including every editor render.
 */
using System.Collections.Generic;
using System.Linq;
using Zaldezo.Common;
using Zaldezo.Scenes;
using Moon.Framework.Core;
using Moon.Framework.Mathematics;
using Moon.Framework.Mathematics.Geometry;
using Moon.Framework.Objects;
using Moon.Framework.Objects.Models;
using Moon.Framework.Objects.Models.Abstracts;
using Moon.Framework.Objects.Models.Scenes;

namespace Zaldezo.Scenes
{
	[GenerateBooster]
	public class SceneSharedOptions : BehaviorOptions, IEditorRender, IGraphModifier
	{
		public bool StrictFiguresMode { get; set; }

		private SceneGraphBuilder _builder;

		public SceneGraphBuilder GraphBuilder
		{
			get { return _builder; }
		}

		/// <summary>
		/// Each call discards the previous builder and loads a new one for the given scene;
		/// GraphBuilder is null until the first call.
		/// </summary>
		public SceneGraphBuilder CreateBuilder(GameScene scene)
		{
			_builder = new SceneGraphBuilder(scene);
			_builder.Load();
			return _builder;
		}

		public void EditorRender(EditorRenderArgs e)
		{
			var builder = CreateBuilder(e.SenderSceneObject as GameScene);
			builder.EditorRender(e);
		}

		public ModifierPriority GetModifierProprity()
		{
			return ModifierPriority.WalkPlatforms;
		}

		private GraphModifierArgs _modifierArgs;
		private GraphSourcesModifierArgs _railsModifierArgs;
		private GraphSourcesModifierArgs _pipesModifierArgs;
		private GraphSourcesModifierArgs _laddersModifierArgs;

		public void ProcessGraph(GraphModifierArgs e)
		{
			_modifierArgs = e;
			_pipesModifierArgs = new GraphSourcesModifierArgs();
			_laddersModifierArgs = new GraphSourcesModifierArgs();
			_railsModifierArgs = new GraphSourcesModifierArgs();
			// Rails and pipes layers contribute all their splines; walk layers contribute only
			// when their lowercased name contains Constants.LadderName, and those splines become
			// ladders.
			e.Scene.ForeachLayer(ProcessLayer);
			// Sources modifiers receive only the pipes set, so lines they add become floors and
			// walls, never ladders or rails.
			foreach (var sourcesModifier in e.SourcesModifier)
			{
				sourcesModifier.ProcessGraphSources(_pipesModifierArgs);
			}

			ProcessArgs(e, _pipesModifierArgs, _laddersModifierArgs);
			ProcessRailsArgs();

			_pipesModifierArgs = null;
			_laddersModifierArgs = null;
			_modifierArgs = null;
			_railsModifierArgs = null;
		}

		private void ProcessLayer(Layer layer)
		{
			if (layer.LayerType == LayerType.Rails)
			{
				ProcessLayer(layer, ProcessRailsSpline);
			}
			
			if (layer.LayerType == LayerType.Pipes)
			{
				ProcessLayer(layer, ProcessPipesSpline);
			}

			if (layer.LayerType == LayerType.Walk &&
			    layer.Name.ToLower().Contains(Constants.LadderName))
			{
				ProcessLayer(layer, ProcessLaddersSpline);
			}
		}

		private void ProcessLayer(Layer layer, System.Action<Vector[]> splinesAction)
		{
			foreach (var spline in layer.Objects.OfType<Moon.Framework.Objects.Models.Entities.Spline>())
			{
				splinesAction(spline.GetVertexes());
			}
		}

		/// <summary>
		/// Splits the rail polylines into edges, keeps those returned by Edge.GetCrosses and adds
		/// each to RailsGraph as detailed Rails arcs; the walk graph is not touched.
		/// </summary>
		private void ProcessRailsArgs()
		{
			var edges = Edge.GetEdges(
				_railsModifierArgs.Lines
				.Select(l => l.Points).ToArray());
			
			var crosses = Edge.GetCrosses(edges);

			foreach (var edge in crosses)
			{
				_modifierArgs.Builder.RailsGraph.AddDetalizedArcs(edge, SceneGraphArcType.Rails,
					Constants.GraphRailsNodesDetail);
			}
		}
		
		/// <summary>
		/// Builds the walk graph in stages: pipe segments become floors or walls, ladders are
		/// extended at both ends, floors are cut where ladders cross them, the pieces are cut again
		/// where shifted wall copies cross them, and the nodes from that second cut are disabled
		/// after the arcs exist.
		/// </summary>
		private void ProcessArgs(GraphModifierArgs args, GraphSourcesModifierArgs sourcesModifierArgs,
			GraphSourcesModifierArgs ladders)
		{
			List<Edge> obstacles = new List<Edge>();
			List<Edge> walls = new List<Edge>();
			
			List<Edge> floors = new List<Edge>();

			foreach (var line in sourcesModifierArgs.Lines)
			{
				var p = line.Points;
				for (int i = 1; i < p.Length; i++)
				{
					Edge edge = new Edge(p[i - 1], p[i]);
					if (Edge.IsHorizontal(edge.A, edge.B))
					{
						floors.Add(Edge.Expand(edge, 0.01f));
					}
					else
					{
						// Example: for the non-horizontal segment (0,0)-(0,100), B.y is not below
						// A.y, so downSlope is A-B=(0,-100), shift is (0,-80) and the obstacle is
						// (0,-80)-(0,20), while the wall keeps the original points.
						Vector downSlope = edge.B.y < edge.A.y ? edge.B - edge.A : edge.A - edge.B;
						Vector shift = downSlope.Normalize() * 80;
						obstacles.Add(new Edge(edge.A + shift, edge.B + shift));
						walls.Add(new Edge(edge.A, edge.B));
					}
				}
			}

			var ladderEdges = new List<Edge>();
			foreach (var ladder in ladders.Lines)
			{
				// Ladders with fewer than two points are skipped; each other ladder gains a point
				// Constants.LaddersExpand beyond each end along its end segment, and the source
				// polyline is overwritten with these points, which the ladder pass below reads.
				if(ladder.Points.Length < 2)
					continue;
				var p1 = ladder.Points[0];
				var p1ex = p1 + (ladder.Points[0] - ladder.Points[1]).Normalize() * Constants.LaddersExpand;
				int length = ladder.Points.Length;
				var p2 = ladder.Points[length - 1];
				var p2ex = p2 + (ladder.Points[length - 1] - ladder.Points[length - 2]).Normalize() *
				           Constants.LaddersExpand;

				List<Vector> newPoints = new List<Vector>();
				newPoints.Add(p1ex);
				newPoints.AddRange(ladder.Points);
				newPoints.Add(p2ex);
				ladder.Points = newPoints.ToArray();

				for (int i = 1; i < newPoints.Count; i++)
				{
					Edge e = new Edge(newPoints[i - 1], newPoints[i]);
					ladderEdges.Add(e);
				}
			}

			List<Edge> floorsSliced = new List<Edge>();
			foreach (var edge in floors)
			{
				var crosses = new List<Vector>();
				foreach (var ladderEdge in ladderEdges)
				{
					Vector cross;
					if (Edge.Cross(edge, ladderEdge, out cross))
					{
						crosses.Add(cross);
					}
				}

				// Crossings are sorted by distance from edge.A so the pieces run in order; a floor
				// (0,0)-(100,0) crossed at x=70 and x=30 yields 0-30, 30-70 and 70-100.
				crosses = crosses.OrderBy(v => (v - edge.A).GetLength()).ToList();

				if (crosses.Count == 0)
				{
					floorsSliced.Add(edge);
				}
				else
				{
					Vector lastPoint = edge.A;
					for (int i = 0; i < crosses.Count; i++)
					{
						floorsSliced.Add(new Edge(lastPoint, crosses[i]));
						lastPoint = crosses[i];
					}

					floorsSliced.Add(new Edge(lastPoint, edge.B));
				}
			}

			//group nodes
			List<SceneGraphNode> changeState = new List<SceneGraphNode>();
			
			List<Edge> walksSliced = new List<Edge>();
			foreach (var edge in floorsSliced)
			{
				var crosses = new List<Vector>();
				foreach (var obstacle in obstacles)
				{
					Vector cross;
					if (Edge.Cross(edge, obstacle, out cross))
					{
						crosses.Add(cross);
					}
				}

				crosses = crosses.OrderBy(v => (v - edge.A).GetLength()).ToList();

				foreach (var crossPoint in crosses)
				{
					// A node is created at each obstacle crossing now; those nodes and their arcs
					// are disabled once the walk arcs exist, which cuts the walk graph where a
					// floor meets a shifted wall copy.
					changeState.Add(_modifierArgs.Builder.Graph.FindOrCreateNode(crossPoint));
				}

				if (crosses.Count == 0)
				{
					walksSliced.Add(edge);
				}
				else
				{
					Vector lastPoint = edge.A;
					for (int i = 0; i < crosses.Count; i++)
					{
						walksSliced.Add(new Edge(lastPoint, crosses[i]));
						lastPoint = crosses[i];
					}

					walksSliced.Add(new Edge(lastPoint, edge.B));
				}
			}

			// Each extended ladder is crossed with the uncut floors, and the crossings are sorted
			// from its first point; arcs join consecutive crossings, so a ladder crossing fewer
			// than two floors adds no arc, and parts beyond the outer floors are dropped.
			var ladderForGraph = new List<Edge>();
			foreach (var line in ladders.Lines)
			{
				if(line.Points.Length < 2)
					continue;
				var crosses = new List<Vector>();
				for (int i = 1; i < line.Points.Length; i++)
				{
					var ladderEdge = new Edge(line.Points[i], line.Points[i - 1]);

					foreach (var e in floors)
					{
						Vector cross;
						if (Edge.Cross(ladderEdge, e, out cross))
						{
							crosses.Add(cross);
						}
					}
				}

				crosses = crosses.OrderBy(v => (v - line.Points[0]).GetLength()).ToList();

				for (int i = 1; i < crosses.Count; i++)
				{
					ladderForGraph.Add(new Edge(crosses[i - 1], crosses[i]));
				}
			}

			foreach (var edge in ladderForGraph)
			{
				// Zero-length pieces from coinciding crossings are skipped, both here and for
				// walks.
				if(Vector.EqualXY(edge.A, edge.B, 1e-8f))
					continue;
				List<SceneGraphNode> nodes = new List<SceneGraphNode>();
				_modifierArgs.Builder.Graph.AddDetalizedArcs(new Edge(edge.A, edge.B), SceneGraphArcType.Ladder,
					Constants.GraphNodesDetail, null, nodes);
				// Every node in the list except the first and last is hidden.
				for (int i = 1; i < nodes.Count - 1; i++)
				{
					nodes[i].Type = NodeType.Hidden;
				}
			}

			foreach (var edge in walksSliced)
			{
				if(Vector.EqualXY(edge.A, edge.B, 1e-8f))
					continue;
				_modifierArgs.Builder.Graph.AddDetalizedArcs(new Edge(edge.A, edge.B), SceneGraphArcType.Walk,
					Constants.GraphNodesDetail);
			}

			foreach (var node in changeState)
			{
				node.Enabled = false;
				foreach (var arc in node.Arcs)
				{
					arc.Enabled = false;
				}
			}
			
			// The builder receives the unshifted walls as obstacles and the floors cut only at
			// ladders, not the obstacle-cut pieces used for the walk arcs.
			args.Builder.Obstacles = walls;
			args.Builder.Walks = floorsSliced;
		}

		private void ProcessRailsSpline(Vector[] spline)
		{
			_railsModifierArgs.Lines.Add(new GraphSourcesPolyline()
			{
				Points = spline
			});
		}
		
		private void ProcessPipesSpline(Vector[] spline)
		{
			_pipesModifierArgs.Lines.Add(new GraphSourcesPolyline()
			{
				Points = spline
			});
		}

		private void ProcessLaddersSpline(Vector[] spline)
		{
			_laddersModifierArgs.Lines.Add(new GraphSourcesPolyline()
			{
				Points = spline
			});
		}
	}
}
