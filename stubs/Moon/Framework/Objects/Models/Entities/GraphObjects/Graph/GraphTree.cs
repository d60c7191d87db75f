// Stand-in for the Moon engine's search tree: the nodes reached from a root, each with its distance.
using System;
using System.Collections.Generic;
using Moon.Framework.Mathematics;

namespace Moon.Framework.Objects.Models.Entities.GraphObjects.Graph
{
	public class GraphTree
	{
		public GraphTree(GraphTreeNode root)
		{
			Root = root;
		}

		public GraphTreeNode Root { get; }

		public IEnumerable<GraphTreeNode> Nodes
		{
			get
			{
				var stack = new Stack<GraphTreeNode>();
				stack.Push(Root);
				while (stack.Count > 0)
				{
					var node = stack.Pop();
					yield return node;
					foreach (var child in node.Children)
						stack.Push(child);
				}
			}
		}

		/// <summary>
		/// The tree node nearest to <paramref name="position"/> in the XY plane among those the
		/// filter accepts; null when none is accepted.
		/// </summary>
		public GraphTreeNode FindNearestNode(Vector position, Func<GraphTreeNode, bool> filter)
		{
			GraphTreeNode nearest = null;
			float distance = float.MaxValue;
			foreach (var node in Nodes)
			{
				if (filter != null && !filter(node))
					continue;
				var d = (node.Node.Position - position).GetLengthXY();
				if (d < distance)
				{
					distance = d;
					nearest = node;
				}
			}
			return nearest;
		}
	}
}
