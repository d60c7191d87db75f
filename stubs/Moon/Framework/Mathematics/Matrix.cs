// Stand-in for the Moon engine's 4x4 transform matrix (row vectors: v * M).
using System;

namespace Moon.Framework.Mathematics
{
	public class Matrix
	{
		public readonly float[] M = new float[16];

		public static Matrix Identity
		{
			get
			{
				var m = new Matrix();
				m.M[0] = m.M[5] = m.M[10] = m.M[15] = 1;
				return m;
			}
		}

		public static Matrix CreateTranslate(Vector position)
		{
			var m = Identity;
			m.M[12] = position.x;
			m.M[13] = position.y;
			m.M[14] = position.z;
			return m;
		}

		public static Matrix CreateScaling(float x, float y, float z)
		{
			var m = Identity;
			m.M[0] = x;
			m.M[5] = y;
			m.M[10] = z;
			return m;
		}

		public static Matrix CreateRotationZ(float angle)
		{
			var m = Identity;
			var cos = (float)Math.Cos(angle);
			var sin = (float)Math.Sin(angle);
			m.M[0] = cos;
			m.M[1] = sin;
			m.M[4] = -sin;
			m.M[5] = cos;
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
						sum += a.M[i * 4 + k] * b.M[k * 4 + j];
					r.M[i * 4 + j] = sum;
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
				v.x * M[0] + v.y * M[4] + v.z * M[8] + M[12],
				v.x * M[1] + v.y * M[5] + v.z * M[9] + M[13],
				v.x * M[2] + v.y * M[6] + v.z * M[10] + M[14]);
		}

		public static Vector TransformOrtho(Vector v, Matrix m)
		{
			return m.Transform(v);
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
			var a = (float[])M.Clone();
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
					Swap(r.M, c * 4 + j, pivot * 4 + j);
				}
				var d = a[c * 4 + c];
				for (var j = 0; j < 4; j++)
				{
					a[c * 4 + j] /= d;
					r.M[c * 4 + j] /= d;
				}
				for (var i = 0; i < 4; i++)
				{
					if (i == c)
						continue;
					var f = a[i * 4 + c];
					for (var j = 0; j < 4; j++)
					{
						a[i * 4 + j] -= f * a[c * 4 + j];
						r.M[i * 4 + j] -= f * r.M[c * 4 + j];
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
