/*
 * Runs a GraphMover on a bare SceneGraph with no scene around it. The test class is the mover's
 * notifier: it keeps every PositionChanged report in _changes and runs _onNode when the mover
 * offers a path change. Paths come from Target. The tests step the mover by 0.02 s until it stops
 * or a frame limit is reached.
 */
using System.Collections.Generic;
using System.Linq;
using Moon.Framework.Mathematics;
using Moon.Framework.Mathematics.Geometry;
using Moon.Framework.Objects.Models.Entities.GraphObjects.Graph;
using Xunit;
using Zaldezo.Common;

namespace Games.Tests.Zaldezo
{
	public class GraphMoverTests : IGraphPositionChangedNotifier
	{
		private readonly List<GraphPositionChangedArgs> _changes = new List<GraphPositionChangedArgs>();
		private readonly SceneGraph _graph = new SceneGraph(0.01f, 1);
		/// <summary>
		/// The hook AllowChangePath runs; while it is null, nodes pass with no change of path.
		/// </summary>
		private System.Action _onNode;

		public void PositionChanged(GraphPositionChangedArgs e)
		{
			_changes.Add(e);
		}

		public void AllowChangePath()
		{
			_onNode?.Invoke();
		}

		private GraphTreeNode Target(SceneGraphNode from, Vector to)
		{
			// The search follows only arcs whose SceneGraphArc is enabled, to a depth of 10000,
			// and accepts any node as nearest to the target point.
			return AStar.GetDfsTree(from, 10000, arc => ((SceneGraphArc) arc.UserData).Enabled).FindNearestNode(to, n => true);
		}

		[Fact]
		public void MoverWalksThePathNodeByNodeAndFinishesOnce()
		{
			// A step of 50 splits the 200 long edge into nodes at 0, 50, 100, 150 and 200, which
			// become the mover's way path.
			_graph.AddDetalizedArcs(new Edge(new Vector(0, 0), new Vector(200, 0)), SceneGraphArcType.Walk, 50);
			var start = _graph.FindNearestNode(Vector.Empty);
			var mover = new GraphMover(_graph, start, this);
			int finished = 0, compleated = 0;

			mover.SetPath(Target(start, new Vector(200, 0)));
			mover.SetFinishAction(() => finished++);
			mover.SetCompleateMove(() => compleated++);
			Assert.Equal(new[] { 0f, 50, 100, 150, 200 }, mover.WayPath.Select(p => p.x));

			float last = 0;
			// The loop runs at most 200 frames, 4 s. On each frame x must not go back and the
			// velocity must stay at or above MinVelocity.
			for (int frame = 0; frame < 200 && mover.IsMoving; frame++)
			{
				mover.Update(0.02f);
				Assert.True(mover.GetPosition().x >= last);
				Assert.True(mover.CurrentVelocity >= mover.MinVelocity);
				last = mover.GetPosition().x;
			}
			// Two more updates run after the mover stops, so a repeated finish or completion call
			// would push the counts above 1.
			mover.Update(0.02f);
			mover.Update(0.02f);

			Assert.False(mover.IsMoving);
			Assert.Equal(new Vector(200, 0), mover.GetPosition());
			Assert.Equal(1, finished);
			Assert.Equal(1, compleated);
			// One report as it sets off, then one for each node it reaches; the last one stands still.
			Assert.Equal(new[] { 0f, 50, 100, 150, 200 }, _changes.Select(c => c.PrevNode.Position.x));
			Assert.Equal(SceneGraphArcType.Walk, _changes[0].ActualArc.Type);
			Assert.Null(_changes.Last().ActualArc);
			// The last report's WayDistance is the whole 200 walked from 0.
			Assert.Equal(200, _changes.Last().WayDistance, 3);
		}

		[Fact]
		public void NewPathTakenOnANodeTurnsTheMoverBack()
		{
			_graph.AddDetalizedArcs(new Edge(new Vector(0, 0), new Vector(200, 0)), SceneGraphArcType.Walk, 50);
			var start = _graph.FindNearestNode(Vector.Empty);
			var mover = new GraphMover(_graph, start, this);
			int finished = 0;
			mover.SetPath(Target(start, new Vector(200, 0)));
			mover.SetFinishAction(() => finished++);
			_onNode = () =>
			{
				// The hook clears itself first, so only the first node reached, x 50, takes the
				// new path back to 0.
				_onNode = null;
				mover.SetPath(Target((SceneGraphNode) _changes.Last().PrevNode, Vector.Empty));
			};

			for (int frame = 0; frame < 200; frame++)
				mover.Update(0.02f);

			Assert.Equal(Vector.Empty, mover.GetPosition());
			// The finish action set with the first path is expected never to run, and no report is
			// expected beyond x 50.
			Assert.Equal(0, finished);
			Assert.True(_changes.Max(c => c.PrevNode.Position.x) < 51);
		}
	}
}
