// Stand-in for the Moon engine's segment between two points.
using System.Collections.Generic;

namespace Moon.Framework.Mathematics.Geometry
{
	public class Edge
	{
		public Edge(Vector start, Vector end)
		{
			Start = start;
			End = end;
		}

		public Vector Start { get; private set; }

		public Vector End { get; private set; }

		public Vector A
		{
			get { return Start; }
			set { Start = value; }
		}

		public Vector B
		{
			get { return End; }
			set { End = value; }
		}

		/// <summary>
		/// Whether the segment runs closer to the X axis than to the Y axis (under 45 degrees).
		/// </summary>
		public static bool IsHorizontal(Vector a, Vector b)
		{
			return System.Math.Abs(b.y - a.y) < System.Math.Abs(b.x - a.x);
		}

		/// <summary>
		/// The segment lengthened by <paramref name="distance"/> at both ends.
		/// </summary>
		public static Edge Expand(Edge edge, float distance)
		{
			var direction = (edge.B - edge.A).Normalize() * distance;
			return new Edge(edge.A - direction, edge.B + direction);
		}

		/// <summary>
		/// Where the two segments cross in the XY plane; false when they do not (or are parallel).
		/// </summary>
		public static bool Cross(Edge first, Edge second, out Vector cross)
		{
			cross = Vector.Empty;
			var r = first.B - first.A;
			var s = second.B - second.A;
			var denominator = r.x * s.y - r.y * s.x;
			if (System.Math.Abs(denominator) < 1e-12f)
				return false;
			var q = second.A - first.A;
			var t = (q.x * s.y - q.y * s.x) / denominator;
			var u = (q.x * r.y - q.y * r.x) / denominator;
			if (t < 0 || t > 1 || u < 0 || u > 1)
				return false;
			cross = first.A + r * t;
			return true;
		}

		/// <summary>
		/// The segments between consecutive points of each polyline.
		/// </summary>
		public static List<Edge> GetEdges(Vector[][] polylines)
		{
			var edges = new List<Edge>();
			foreach (var points in polylines)
			{
				for (int i = 1; i < points.Length; i++)
					edges.Add(new Edge(points[i - 1], points[i]));
			}
			return edges;
		}

		/// <summary>
		/// The segments cut at every point where they cross one another.
		/// </summary>
		public static List<Edge> GetCrosses(List<Edge> edges)
		{
			var result = new List<Edge>();
			foreach (var edge in edges)
			{
				var cuts = new List<Vector>();
				foreach (var other in edges)
				{
					Vector cross;
					if (other != edge && Cross(edge, other, out cross) && !Vector.Equal(cross, edge.A) && !Vector.Equal(cross, edge.B))
						cuts.Add(cross);
				}
				cuts.Sort((c1, c2) => (c1 - edge.A).GetLength().CompareTo((c2 - edge.A).GetLength()));
				var last = edge.A;
				foreach (var cut in cuts)
				{
					result.Add(new Edge(last, cut));
					last = cut;
				}
				result.Add(new Edge(last, edge.B));
			}
			return result;
		}

		/// <summary>
		/// The point of segment AB nearest to <paramref name="point"/>; true when the perpendicular
		/// foot falls within the segment.
		/// </summary>
		public static bool GetProjection(Vector a, Vector b, Vector point, out Vector projection)
		{
			var ab = b - a;
			var lengthSquared = ab.x * ab.x + ab.y * ab.y;
			var t = lengthSquared < 1e-12f ? 0 : ((point.x - a.x) * ab.x + (point.y - a.y) * ab.y) / lengthSquared;
			var inside = t >= 0 && t <= 1;
			t = System.Math.Max(0, System.Math.Min(1, t));
			projection = a + ab * t;
			return inside;
		}

		public static Vector GetProjection(Vector a, Vector b, Vector point)
		{
			Vector projection;
			GetProjection(a, b, point, out projection);
			return projection;
		}

		/// <summary>
		/// Whether the two segments cross in the XY plane.
		/// </summary>
		public bool IsIntersectsEdge(Edge other)
		{
			var d1 = Cross(other.Start, other.End, Start);
			var d2 = Cross(other.Start, other.End, End);
			var d3 = Cross(Start, End, other.Start);
			var d4 = Cross(Start, End, other.End);
			return d1 * d2 <= 0 && d3 * d4 <= 0;
		}

		private static float Cross(Vector a, Vector b, Vector p)
		{
			return (b.x - a.x) * (p.y - a.y) - (b.y - a.y) * (p.x - a.x);
		}
	}
}
