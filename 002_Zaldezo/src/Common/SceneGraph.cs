using System.Collections.Generic;
using Moon.Framework.Mathematics;
using Moon.Framework.Mathematics.Geometry;

namespace Zaldezo.Common
{
	/// <summary>
	/// The nodes and arcs the players walk. Nodes closer than the tolerance are one node.
	/// </summary>
	public class SceneGraph
	{
		private readonly float _tolerance;
		private readonly int _minSegments;

		/// <param name="tolerance">Distance under which two positions are the same node.</param>
		/// <param name="minSegments">Fewest arcs an edge is cut into by AddDetalizedArcs.</param>
		public SceneGraph(float tolerance, int minSegments)
		{
			_tolerance = tolerance;
			_minSegments = minSegments;
		}

		public List<SceneGraphNode> Nodes { get; } = new List<SceneGraphNode>();

		public List<SceneGraphArc> Arcs { get; } = new List<SceneGraphArc>();

		public SceneGraphNode FindNearestNode(Vector position)
		{
			SceneGraphNode nearest = null;
			float distance = float.MaxValue;
			foreach (var node in Nodes)
			{
				var d = (node.Position - position).GetLengthXY();
				if (d < distance)
				{
					distance = d;
					nearest = node;
				}
			}
			return nearest;
		}

		/// <summary>
		/// Adds to <paramref name="nodes"/> every node within <paramref name="radius"/> of the position.
		/// </summary>
		public void AddNearNodes(Vector position, float radius, List<SceneGraphNode> nodes)
		{
			foreach (var node in Nodes)
			{
				if ((node.Position - position).GetLengthXY() <= radius)
					nodes.Add(node);
			}
		}

		/// <summary>
		/// The arc joining the two nodes, in either direction; null when there is none.
		/// </summary>
		public SceneGraphArc FindArc(SceneGraphNode a, SceneGraphNode b)
		{
			if (a == null || b == null)
				return null;
			foreach (var arc in a.Arcs)
			{
				if (arc.GetConnection(a) == b)
					return arc;
			}
			return null;
		}

		public SceneGraphNode FindOrCreateNode(Vector position)
		{
			foreach (var node in Nodes)
			{
				if (Vector.EqualXY(node.Position, position, _tolerance))
					return node;
			}
			var created = new SceneGraphNode(position);
			Nodes.Add(created);
			return created;
		}

		/// <summary>
		/// Joins the ends of the edge by arcs no longer than <paramref name="detail"/>, through
		/// evenly spaced nodes, and adds those nodes in order to <paramref name="nodes"/>.
		/// </summary>
		public void AddDetalizedArcs(Edge edge, SceneGraphArcType type, float detail, object userData = null, List<SceneGraphNode> nodes = null)
		{
			var length = (edge.B - edge.A).GetLengthXY();
			int count = System.Math.Max(_minSegments, (int) System.Math.Ceiling(length / detail));
			var previous = FindOrCreateNode(edge.A);
			nodes?.Add(previous);
			for (int i = 1; i <= count; i++)
			{
				var node = FindOrCreateNode(Vector.Lerp(edge.A, edge.B, (float) i / count));
				if (node == previous)
					continue;
				AddArc(previous, node, type, userData);
				nodes?.Add(node);
				previous = node;
			}
		}

		public SceneGraphArc AddArc(SceneGraphNode a, SceneGraphNode b, SceneGraphArcType type, object userData = null)
		{
			var arc = FindArc(a, b);
			if (arc != null)
				return arc;
			arc = new SceneGraphArc(a, b, type, userData);
			a.Arcs.Add(arc);
			b.Arcs.Add(arc);
			Arcs.Add(arc);
			return arc;
		}

		public void SetArcsEnabled(SceneGraphArcType type, bool enabled)
		{
			foreach (var arc in Arcs)
			{
				if (arc.Type == type)
					arc.Enabled = enabled;
			}
		}
	}
}
