// Stand-in for the Moon engine's vector: a 3D point or direction (x, y, z).
using System;

namespace Moon.Framework.Mathematics
{
	public struct Vector
	{
		public float x;
		public float y;
		public float z;

		public Vector(float x, float y, float z = 0)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static readonly Vector Empty = new Vector(0, 0, 0);
		public static readonly Vector AxisX = new Vector(1, 0, 0);
		public static readonly Vector AxisY = new Vector(0, 1, 0);

		public float GetLength()
		{
			return (float)Math.Sqrt(x * x + y * y + z * z);
		}

		public float GetLengthXY()
		{
			return (float)Math.Sqrt(x * x + y * y);
		}

		public Vector Normalize()
		{
			var length = GetLength();
			return length == 0 ? this : this / length;
		}

		/// <summary>
		/// Angle of the XY part, in radians from the X axis.
		/// </summary>
		public float GetAngleXY()
		{
			return (float)Math.Atan2(y, x);
		}

		/// <summary>
		/// Rotates the XY part by <paramref name="angle"/> radians.
		/// </summary>
		public Vector Rotate(float angle)
		{
			var cos = (float)Math.Cos(angle);
			var sin = (float)Math.Sin(angle);
			return new Vector(x * cos - y * sin, x * sin + y * cos, z);
		}

		public Vector Abs()
		{
			return new Vector(Math.Abs(x), Math.Abs(y), Math.Abs(z));
		}

		public static float DotProduct(Vector a, Vector b)
		{
			return a.x * b.x + a.y * b.y + a.z * b.z;
		}

		public static Vector Lerp(Vector a, Vector b, float t)
		{
			return a + (b - a) * t;
		}

		public static bool Equal(Vector a, Vector b, float epsilon = 0.0001f)
		{
			return Math.Abs(a.x - b.x) <= epsilon && Math.Abs(a.y - b.y) <= epsilon && Math.Abs(a.z - b.z) <= epsilon;
		}

		public static Vector operator +(Vector a, Vector b) => new Vector(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector operator -(Vector a, Vector b) => new Vector(a.x - b.x, a.y - b.y, a.z - b.z);
		public static Vector operator -(Vector a) => new Vector(-a.x, -a.y, -a.z);
		public static Vector operator *(Vector a, float k) => new Vector(a.x * k, a.y * k, a.z * k);
		public static Vector operator *(float k, Vector a) => a * k;
		public static Vector operator *(Vector a, Vector b) => new Vector(a.x * b.x, a.y * b.y, a.z * b.z);
		public static Vector operator /(Vector a, float k) => new Vector(a.x / k, a.y / k, a.z / k);
		public static bool operator ==(Vector a, Vector b) => a.x == b.x && a.y == b.y && a.z == b.z;
		public static bool operator !=(Vector a, Vector b) => !(a == b);

		public override bool Equals(object obj) => obj is Vector v && v == this;
		public override int GetHashCode() => x.GetHashCode() ^ (y.GetHashCode() * 397) ^ (z.GetHashCode() * 31);
		public override string ToString() => "(" + x + ", " + y + ", " + z + ")";
	}
}
