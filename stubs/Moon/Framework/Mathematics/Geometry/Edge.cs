// Stand-in for the Moon engine's segment between two points.
namespace Moon.Framework.Mathematics.Geometry
{
	public class Edge
	{
		public Edge(Vector start, Vector end)
		{
			Start = start;
			End = end;
		}

		public Vector Start { get; }

		public Vector End { get; }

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

		/// <summary>
		/// The foot of the perpendicular from <paramref name="point"/> to the line through
		/// <paramref name="a"/> and <paramref name="b"/> (XY); whether it falls between them.
		/// </summary>
		public static bool GetProjection(Vector a, Vector b, Vector point, out Vector projection)
		{
			var ab = b - a;
			var length = ab.x * ab.x + ab.y * ab.y;
			var t = length == 0 ? 0 : ((point.x - a.x) * ab.x + (point.y - a.y) * ab.y) / length;
			projection = new Vector(a.x + ab.x * t, a.y + ab.y * t, a.z);
			return t >= 0 && t <= 1;
		}

		private static float Cross(Vector a, Vector b, Vector p)
		{
			return (b.x - a.x) * (p.y - a.y) - (b.y - a.y) * (p.x - a.x);
		}
	}
}
