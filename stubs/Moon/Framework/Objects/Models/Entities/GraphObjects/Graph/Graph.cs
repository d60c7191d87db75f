// Stand-in for the Moon engine's path graph: nodes at the spline points, joined along each spline.
using System;
using System.Collections.Generic;
using System.Linq;
using Moon.Framework.Mathematics;

namespace Moon.Framework.Objects.Models.Entities.GraphObjects.Graph
{
	public class Graph
	{
		private static readonly Random _random = new Random();

		public List<INode> Nodes { get; } = new List<INode>();

		public static Graph FromSplines(IEnumerable<Vector[]> splines)
		{
			var graph = new Graph();
			foreach (var points in splines)
			{
				Node previous = null;
				foreach (var point in points)
				{
					var node = graph.Nodes.Cast<Node>().FirstOrDefault(n => Vector.Equal(n.Position, point)) ?? new Node(point);
					if (!graph.Nodes.Contains(node))
						graph.Nodes.Add(node);
					if (previous != null && previous != node && !previous.Neighbours.Contains(node))
					{
						previous.Neighbours.Add(node);
						node.Neighbours.Add(previous);
					}
					previous = node;
				}
			}
			return graph;
		}

		public INode FindClosestNode(Vector position)
		{
			return Nodes.OrderBy(n => (n.Position - position).GetLength()).FirstOrDefault();
		}

		/// <summary>
		/// A random node other than <paramref name="except"/> (when there is another).
		/// </summary>
		public INode GetRandomNode(INode except)
		{
			var others = Nodes.Where(n => n != except).ToList();
			return others.Count == 0 ? except : others[_random.Next(others.Count)];
		}

		private class Node : INode
		{
			public Node(Vector position)
			{
				Position = position;
			}

			public Vector Position { get; }

			public IList<INode> Neighbours { get; } = new List<INode>();
		}
	}
}
