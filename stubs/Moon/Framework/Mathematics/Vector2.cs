// Stand-in for the Moon engine's 2D vector.
using System;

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

		public float GetLengthXY()
		{
			return (float)Math.Sqrt(x * x + y * y);
		}

		public static float DotProduct(Vector2 a, Vector2 b)
		{
			return a.x * b.x + a.y * b.y;
		}

		/// <summary>
		/// The angle between <paramref name="a"/> and <paramref name="b"/> in radians, 0 to PI.
		/// </summary>
		public static float GetAngle(Vector2 a, Vector2 b)
		{
			var lengths = a.GetLengthXY() * b.GetLengthXY();
			if (lengths == 0)
				return 0;
			return (float)Math.Acos(Math.Max(-1, Math.Min(1, DotProduct(a, b) / lengths)));
		}

		public static Vector2 operator +(Vector2 a, Vector2 b) => new Vector2(a.x + b.x, a.y + b.y);
		public static Vector2 operator -(Vector2 a, Vector2 b) => new Vector2(a.x - b.x, a.y - b.y);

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
