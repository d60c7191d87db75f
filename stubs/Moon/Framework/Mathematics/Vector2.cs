// Stand-in for the Moon engine's 2D point.
namespace Moon.Framework.Mathematics
{
	public struct Vector2
	{
		public float x;
		public float y;

		public Vector2(float x, float y)
		{
			this.x = x;
			this.y = y;
		}

		/// <summary>
		/// Whether the points are within <paramref name="epsilon"/> of each other on each axis.
		/// </summary>
		public static bool Equal(Vector2 a, Vector2 b, float epsilon)
		{
			return System.Math.Abs(a.x - b.x) <= epsilon && System.Math.Abs(a.y - b.y) <= epsilon;
		}

		public override string ToString() => "(" + x + ", " + y + ")";
	}
}
