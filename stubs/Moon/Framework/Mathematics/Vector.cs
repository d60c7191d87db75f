// Stand-in for the Moon engine's vector: a 3D point or direction (x, y, z).
using System;

namespace Moon.Framework.Mathematics
{
	public struct Vector
	{
		public float x;
		public float y;
		public float z;

		public Vector(Vector xy, float z)
			: this(xy.x, xy.y, z)
		{
		}

		public Vector(float x, float y, float z = 0)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public float X
		{
			get => x;
			set => x = value;
		}

		public float Y
		{
			get => y;
			set => y = value;
		}

		public float Z
		{
			get => z;
			set => z = value;
		}

		public static readonly Vector Empty = new Vector(0, 0, 0);
		/// <summary>
		/// The scale that leaves an object as it is.
		/// </summary>
		public static readonly Vector EmptyScale = new Vector(1, 1, 1);

		public static readonly Vector NegativeInfinity = new Vector(float.NegativeInfinity, float.NegativeInfinity, float.NegativeInfinity);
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

		public static float GetLength(Vector v)
		{
			return v.GetLength();
		}

		/// <summary>
		/// Signed angle in radians from <paramref name="a"/> to <paramref name="b"/> in the XY plane.
		/// </summary>
		public static float GetAngleXY(Vector a, Vector b)
		{
			return (float)Math.Atan2(a.x * b.y - a.y * b.x, a.x * b.x + a.y * b.y);
		}

		/// <summary>
		/// <paramref name="v"/> turned by <paramref name="angle"/> radians about Z.
		/// </summary>
		public static Vector Rotate(Vector v, float angle)
		{
			var cos = (float)Math.Cos(angle);
			var sin = (float)Math.Sin(angle);
			return new Vector(v.x * cos - v.y * sin, v.x * sin + v.y * cos, v.z);
		}

		/// <summary>
		/// The vector turned about Z by <paramref name="angle"/> radians.
		/// </summary>
		public Vector RotateZ(float angle)
		{
			return Rotate(this, angle);
		}

		/// <summary>
		/// The vector turned a quarter clockwise about Z.
		/// </summary>
		public Vector RotateZ90CW()
		{
			return new Vector(y, -x, z);
		}

		/// <summary>
		/// <paramref name="v"/> mirrored about the line whose unit normal is <paramref name="normal"/>.
		/// </summary>
		public static Vector Reflect(Vector v, Vector normal)
		{
			return v - normal * (2 * DotProduct(v, normal));
		}

		public static Vector Abs(Vector v)
		{
			return new Vector(Math.Abs(v.x), Math.Abs(v.y), Math.Abs(v.z));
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

		public static bool EqualXY(Vector a, Vector b, float epsilon = 0.0001f)
		{
			return Math.Abs(a.x - b.x) <= epsilon && Math.Abs(a.y - b.y) <= epsilon;
		}

		public static Vector operator +(Vector a, Vector b) => new Vector(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector operator -(Vector a, Vector b) => new Vector(a.x - b.x, a.y - b.y, a.z - b.z);
		public static Vector operator -(Vector a) => new Vector(-a.x, -a.y, -a.z);
		public static Vector operator *(Vector a, float k) => new Vector(a.x * k, a.y * k, a.z * k);
		public static Vector operator *(float k, Vector a) => a * k;
		public static Vector operator *(Vector a, Vector b) => new Vector(a.x * b.x, a.y * b.y, a.z * b.z);
		public static Vector operator *(Vector a, Matrix m) => m.Transform(a);
		public static Vector operator -(Vector a, float k) => new Vector(a.x - k, a.y - k, a.z - k);
		public static Vector operator /(Vector a, float k) => new Vector(a.x / k, a.y / k, a.z / k);
		public static bool operator ==(Vector a, Vector b) => a.x == b.x && a.y == b.y && a.z == b.z;
		public static bool operator !=(Vector a, Vector b) => !(a == b);

		public override bool Equals(object obj) => obj is Vector v && v == this;
		public override int GetHashCode() => x.GetHashCode() ^ (y.GetHashCode() * 397) ^ (z.GetHashCode() * 31);
		public override string ToString() => "(" + x + ", " + y + ", " + z + ")";
	}
}
