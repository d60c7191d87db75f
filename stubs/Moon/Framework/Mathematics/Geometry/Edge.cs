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
	}
}
