// Stand-in for the Moon engine's A* search over a path graph (distance as cost and estimate).
using System.Collections.Generic;
using System.Linq;

namespace Moon.Framework.Objects.Models.Entities.GraphObjects.Graph
{
	public class AStar
	{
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
