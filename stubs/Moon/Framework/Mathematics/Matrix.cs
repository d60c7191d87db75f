// Stand-in for the Moon engine's 4x4 transform matrix (row vectors: v * M).
using System;

namespace Moon.Framework.Mathematics
{
	public class Matrix
	{
		private readonly float[] _m = new float[16];

		public static Matrix Identity
		{
			get
			{
				var m = new Matrix();
				m._m[0] = m._m[5] = m._m[10] = m._m[15] = 1;
				return m;
			}
		}

		public static Matrix CreateTranslate(Vector position)
		{
			var m = Identity;
			m._m[12] = position.x;
			m._m[13] = position.y;
			m._m[14] = position.z;
			return m;
		}

		public static Matrix CreateScaling(float x, float y, float z)
		{
			var m = Identity;
			m._m[0] = x;
			m._m[5] = y;
			m._m[10] = z;
			return m;
		}

		public static Matrix CreateRotationZ(float angle)
		{
			var m = Identity;
			var cos = (float)Math.Cos(angle);
			var sin = (float)Math.Sin(angle);
			m._m[0] = cos;
			m._m[1] = sin;
			m._m[4] = -sin;
			m._m[5] = cos;
			return m;
		}

		public static Matrix operator *(Matrix a, Matrix b)
		{
			var r = new Matrix();
			for (var i = 0; i < 4; i++)
			{
				for (var j = 0; j < 4; j++)
				{
					float sum = 0;
					for (var k = 0; k < 4; k++)
						sum += a._m[i * 4 + k] * b._m[k * 4 + j];
					r._m[i * 4 + j] = sum;
				}
			}
			return r;
		}

		/// <summary>
		/// The point <paramref name="v"/> moved by this matrix.
		/// </summary>
		public Vector Transform(Vector v)
		{
			return new Vector(
				v.x * _m[0] + v.y * _m[4] + v.z * _m[8] + _m[12],
				v.x * _m[1] + v.y * _m[5] + v.z * _m[9] + _m[13],
				v.x * _m[2] + v.y * _m[6] + v.z * _m[10] + _m[14]);
		}

		public static Vector TransformOrtho(Vector v, Matrix m)
		{
			return m.Transform(v);
		}

		/// <summary>
		/// The bounds of the transformed corners of <paramref name="bounds"/>.
		/// </summary>
		public Geometry.Bounds TransformBounds(Geometry.Bounds bounds)
		{
			var result = new Geometry.Bounds();
			result.Test(Transform(bounds.Min));
			result.Test(Transform(bounds.Max));
			result.Test(Transform(new Vector(bounds.Min.x, bounds.Max.y, bounds.Min.z)));
			result.Test(Transform(new Vector(bounds.Max.x, bounds.Min.y, bounds.Max.z)));
			return result;
		}

		public Vector[] TransformVectors(Vector[] vectors)
		{
			var result = new Vector[vectors.Length];
			for (var i = 0; i < vectors.Length; i++)
				result[i] = Transform(vectors[i]);
			return result;
		}

		public Matrix Inverse()
		{
			// Gauss-Jordan elimination on [M | I].
			var a = (float[])_m.Clone();
			var r = Identity;
			for (var c = 0; c < 4; c++)
			{
				var pivot = c;
				for (var i = c + 1; i < 4; i++)
				{
					if (Math.Abs(a[i * 4 + c]) > Math.Abs(a[pivot * 4 + c]))
						pivot = i;
				}
				if (a[pivot * 4 + c] == 0)
					return Identity;
				for (var j = 0; j < 4; j++)
				{
					Swap(a, c * 4 + j, pivot * 4 + j);
					Swap(r._m, c * 4 + j, pivot * 4 + j);
				}
				var d = a[c * 4 + c];
				for (var j = 0; j < 4; j++)
				{
					a[c * 4 + j] /= d;
					r._m[c * 4 + j] /= d;
				}
				for (var i = 0; i < 4; i++)
				{
					if (i == c)
						continue;
					var f = a[i * 4 + c];
					for (var j = 0; j < 4; j++)
					{
						a[i * 4 + j] -= f * a[c * 4 + j];
						r._m[i * 4 + j] -= f * r._m[c * 4 + j];
					}
				}
			}
			return r;
		}

		private static void Swap(float[] a, int i, int j)
		{
			var t = a[i];
			a[i] = a[j];
			a[j] = t;
		}
	}
}
