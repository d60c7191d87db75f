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

		private static float Cross(Vector a, Vector b, Vector p)
		{
			return (b.x - a.x) * (p.y - a.y) - (b.y - a.y) * (p.x - a.x);
		}
	}
}
