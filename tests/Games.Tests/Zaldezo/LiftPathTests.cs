/*
 * Runs a LiftPath on its own, built from a three-point vertical spline with an identity matrix and
 * a z of 5. The test moves it node by node with MoveToNextNode and advances it with Update.
 */
using Moon.Framework.Mathematics;
using Moon.Framework.Objects.Models.Entities;
using Xunit;
using Zaldezo.Controls;

namespace Games.Tests.Zaldezo
{
	public class LiftPathTests
	{
		[Fact]
		public void LiftStepsNodeToNodeAndTurnsAtTheEnd()
		{
			var spline = new Spline();
			spline.Points.AddRange(new[] { new Vector(0, 0), new Vector(0, 150), new Vector(0, 450) });
			var path = new LiftPath(spline, Matrix.Identity, 5);
			// Node distances are the lengths along the spline: 0, 150 and 450.
			Assert.Equal(new[] { 0f, 150, 450 }, path.Nodes.ConvertAll(n => n.Distance));

			int index;
			Assert.True(path.MoveToNextNode(path.Nodes[0], out index));
			Assert.Equal(0, index);
			// 150 units at 300 a second: half a second, eased, ending on the node.
			path.Update(0.25f);
			path.Update(0.25f);
			Assert.True(path.ActualDistance > 0 && path.ActualDistance < 150);
			path.Update(0.01f);
			// The z of 5 given to the constructor shows in the position.
			Assert.Equal(new Vector(0, 150, 5), path.GetActualPosition());
			Assert.Same(path.Nodes[1], path.FindCurentNode());

			path.MoveToNextNode(path.Nodes[1], out index);
			// 200 steps of 0.01 s, 2 s in all, cover the 300 from 150 to 450.
			for (int i = 0; i < 200; i++)
				path.Update(0.01f);
			Assert.Same(path.Nodes[2], path.FindCurentNode());

			// At the last node the lift turns back.
			path.MoveToNextNode(path.Nodes[2], out index);
			// From the last node the index stays 2, and the target turns back to node 1 at 150.
			Assert.Equal(2, index);
			Assert.Equal(150, path.TargetDistance);
			Assert.Same(path.Nodes[1], path.GetNextNode(path.Nodes[2]));
		}
	}
}
