// Stand-in for the Moon engine's A* search over a path graph (distance as cost and estimate).
using System;
using System.Collections.Generic;
using System.Linq;

namespace Moon.Framework.Objects.Models.Entities.GraphObjects.Graph
{
	public class AStar
	{
		/// <summary>
		/// The tree of shortest ways from <paramref name="root"/> over the arcs that
		/// <paramref name="isArcEnabled"/> accepts, as far as <paramref name="limit"/> in distance.
		/// </summary>
		public static GraphTree GetDfsTree(IArcNode root, float limit, Func<IArc, bool> isArcEnabled)
		{
			var rootNode = new GraphTreeNode(root, null, null, 0);
			var reached = new Dictionary<INode, GraphTreeNode> { [root] = rootNode };
			var open = new List<GraphTreeNode> { rootNode };
			var done = new HashSet<INode>();
			while (open.Count > 0)
			{
				var current = open.OrderBy(n => n.RootDistance).First();
				open.Remove(current);
				done.Add(current.Node);
				var arcNode = current.Node as IArcNode;
				if (arcNode == null)
					continue;
				foreach (var arc in arcNode.GetArcs())
				{
					if (done.Contains(arc.To) || (isArcEnabled != null && !isArcEnabled(arc)))
						continue;
					var distance = current.RootDistance + (arc.To.Position - current.Node.Position).GetLength();
					if (distance > limit)
						continue;
					GraphTreeNode known;
					if (reached.TryGetValue(arc.To, out known))
					{
						if (known.RootDistance <= distance)
							continue;
						known.Parent.Children.Remove(known);
						known.Parent = current;
						known.Arc = arc;
						known.RootDistance = distance;
					}
					else
					{
						known = new GraphTreeNode(arc.To, current, arc, distance);
						reached[arc.To] = known;
						open.Add(known);
					}
					current.Children.Add(known);
				}
			}
			return new GraphTree(rootNode);
		}

		/// <summary>
		/// The nodes from <paramref name="from"/> to <paramref name="to"/> over all their arcs, both
		/// included; empty when there is no way.
		/// </summary>
		public static List<T> FindPath<T>(T from, T to) where T : class, IArcNode
		{
			GraphTreeNode target = null;
			foreach (var node in GetDfsTree(from, float.MaxValue, null).Nodes)
			{
				if (node.Node == to)
					target = node;
			}
			return target == null ? new List<T>() : target.GetPathFromRoot().Select(n => (T) n.Node).ToList();
		}

		/// <summary>
		/// The nodes from <paramref name="from"/> to <paramref name="to"/>, both included; empty
		/// when there is no way.
		/// </summary>
		public IList<INode> FindPath(INode from, INode to)
		{
			var cost = new Dictionary<INode, float> { [from] = 0 };
			var cameFrom = new Dictionary<INode, INode>();
			var open = new List<INode> { from };
			var closed = new HashSet<INode>();
			while (open.Count > 0)
			{
				var current = open.OrderBy(n => cost[n] + (to.Position - n.Position).GetLength()).First();
				if (current == to)
				{
					var path = new List<INode> { to };
					while (cameFrom.TryGetValue(path[0], out var previous))
						path.Insert(0, previous);
					return path;
				}
				open.Remove(current);
				closed.Add(current);
				foreach (var next in current.Neighbours.Where(n => !closed.Contains(n)))
				{
					var nextCost = cost[current] + (next.Position - current.Position).GetLength();
					if (cost.TryGetValue(next, out var known) && known <= nextCost)
						continue;
					cost[next] = nextCost;
					cameFrom[next] = current;
					if (!open.Contains(next))
						open.Add(next);
				}
			}
			return new List<INode>();
		}
	}
}
