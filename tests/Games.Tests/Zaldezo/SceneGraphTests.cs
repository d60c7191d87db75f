/*
 * These tests check the scene graph built from spline layers and the pathfinding over it. The
 * first test builds a scene with two floors, a slope and a ladder layer, runs the builder from the
 * scene's shared options, and checks arc types, node spacing, hidden ladder nodes, the shut foot
 * node and the single obstacle. The second test builds a square graph by hand. It then runs
 * AStar.GetDfsTree with a filter on each arc's Enabled flag, so disabling one arc, or all ladder
 * arcs, changes what the tree can reach.
 */
using System.Linq;
using Moon.Framework.Mathematics;
using Moon.Framework.Mathematics.Geometry;
using Moon.Framework.Objects.Models.Entities;
using Moon.Framework.Objects.Models.Entities.GraphObjects.Graph;
using Moon.Framework.Objects.Models.Scenes;
using Xunit;
using Zaldezo.Common;
using Zaldezo.Scenes;

namespace Games.Tests.Zaldezo
{
	public class SceneGraphTests
	{
		/// <summary>
		/// Each line gets a layer of its own holding one Spline through the given points, so the
		/// builder sees the name and type per line.
		/// </summary>
		private static void AddLine(GameScene scene, string name, LayerType type, params Vector[] points)
		{
			var layer = new Layer { Name = name, LayerType = type };
			var spline = new Spline();
			spline.Points.AddRange(points);
			layer.AddObject(spline);
			scene.Layers.Add(layer);
		}

		/// <summary>
		/// The 0.1 tolerance keeps float error from splitting edges into nodes from failing a
		/// position match.
		/// </summary>
		private static bool At(SceneGraphNode node, float x, float y)
		{
			return Vector.EqualXY(node.Position, new Vector(x, y), 0.1f);
		}

		[Fact]
		public void FloorsBecomeWalksTheSlopeAWallAndTheLadderLayerALadder()
		{
			var scene = new GameScene();
			// Two floors, a steep slope at the end of the lower one and a ladder between them.
			AddLine(scene, "pipes", LayerType.Pipes, new Vector(0, 0), new Vector(400, 0), new Vector(500, 200));
			AddLine(scene, "upper", LayerType.Pipes, new Vector(0, 200), new Vector(400, 200));
			// The layer is typed Walk, yet its arcs are asserted below to be Ladder arcs, so here
			// the builder goes by the "Ladder" name to make a ladder.
			AddLine(scene, "Ladder 1", LayerType.Walk, new Vector(200, 5), new Vector(200, 195));
			var options = new SceneSharedOptions();
			scene.BehaviorOptions = options;

			var builder = options.CreateBuilder(scene);
			var graph = builder.Graph;

			var walks = graph.Arcs.Where(a => a.Type == SceneGraphArcType.Walk).ToList();
			Assert.NotEmpty(walks);
			Assert.All(walks, a => Assert.True(MathF.Abs(a.A.Position.y - a.B.Position.y) < 0.1f));
			// Each walk arc is at most 40 long, with 0.1 of slack, so the 400-long floors are
			// split into many short arcs.
			Assert.All(walks, a => Assert.True((a.A.Position - a.B.Position).GetLengthXY() <= 40.1f));
			Assert.Contains(walks, a => At(a.A, 100, 200) || At(a.B, 100, 200));

			// The ladder joins the floors where it crosses them; its middle nodes are hidden.
			var ladders = graph.Arcs.Where(a => a.Type == SceneGraphArcType.Ladder).ToList();
			// Five arcs mean six nodes along the ladder, and only the two ends, snapped onto the
			// floors at y 0 and 200, stay visible.
			Assert.Equal(5, ladders.Count);
			Assert.All(ladders, a => Assert.True(MathF.Abs(a.A.Position.x - 200) < 0.1f));
			var ladderNodes = ladders.SelectMany(a => new[] { a.A, a.B }).Distinct().ToList();
			Assert.Equal(2, ladderNodes.Count(n => n.Type != NodeType.Hidden));
			Assert.Contains(ladderNodes, n => At(n, 200, 0));
			Assert.Contains(ladderNodes, n => At(n, 200, 200));

			// The slope is no way: nothing stands on it, and the floor's node at its foot is shut.
			Assert.DoesNotContain(graph.Nodes, n => n.Position.x > 401);
			var foot = graph.Nodes.Where(n => At(n, 400, 0)).ToList();
			Assert.Contains(foot, n => !n.Enabled);
			Assert.All(foot.SelectMany(n => n.Arcs), a => Assert.False(a.Enabled));
			// The slope is kept as the builder's only obstacle, ending at its top point.
			var wall = Assert.Single(builder.Obstacles);
			Assert.Equal(new Vector(500, 200), wall.B);
		}

		[Fact]
		public void PathGoesAroundADisabledArc()
		{
			var graph = new SceneGraph(0.01f, 1);
			// A path length of 4 below means this 100-long edge is split into three arcs, which
			// puts nodes near x 33 and 67.
			graph.AddDetalizedArcs(new Edge(new Vector(0, 0), new Vector(100, 0)), SceneGraphArcType.Walk, 40);
			graph.AddDetalizedArcs(new Edge(new Vector(0, 0), new Vector(0, 100)), SceneGraphArcType.Ladder, 100);
			graph.AddDetalizedArcs(new Edge(new Vector(0, 100), new Vector(100, 100)), SceneGraphArcType.Walk, 100);
			graph.AddDetalizedArcs(new Edge(new Vector(100, 100), new Vector(100, 0)), SceneGraphArcType.Ladder, 100);
			var start = graph.FindNearestNode(new Vector(0, 0));
			// This is the middle arc of the bottom edge.
			var blocked = graph.FindArc(graph.FindNearestNode(new Vector(33, 0)), graph.FindNearestNode(new Vector(67, 0)));

			SceneGraphNode[] Path()
			{
				// The tree is rebuilt on each call, so a change to an arc's Enabled flag shows up
				// in the next path; the filter reads the SceneGraphArc kept in each arc's
				// UserData.
				var tree = AStar.GetDfsTree(start, 10000, arc => ((SceneGraphArc) arc.UserData).Enabled);
				var target = tree.FindNearestNode(new Vector(100, 0), n => true);
				return target.GetPathFromRoot().Select(n => (SceneGraphNode) n.Node).ToArray();
			}

			// The straight way holds four nodes: x 0, about 33, about 67 and 100.
			Assert.Equal(4, Path().Length);

			blocked.Enabled = false;
			var around = Path();

			// With the middle arc shut, the only way left goes up the left ladder, across the top
			// and down the right ladder.
			Assert.Equal(new[] { new Vector(0, 0), new Vector(0, 100), new Vector(100, 100), new Vector(100, 0) },
				around.Select(n => n.Position));

			// With both ladders shut as well, (100, 0) can no longer be reached from the start.
			graph.SetArcsEnabled(SceneGraphArcType.Ladder, false);
			var tree2 = AStar.GetDfsTree(start, 10000, arc => ((SceneGraphArc) arc.UserData).Enabled);
			Assert.DoesNotContain(tree2.Nodes, n => Vector.EqualXY(n.Node.Position, new Vector(100, 0)));
		}
	}
}
