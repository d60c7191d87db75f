// Stand-in for the Moon engine's float maths helpers.
using System;

namespace Moon.Framework.Mathematics
{
	public static class MathF
	{
		public const float PI = (float)Math.PI;
		public const float PIOver2 = (float)(Math.PI / 2);
		public const float M2PI = (float)(Math.PI * 2);
		public const float M90DegreeInRadians = (float)(Math.PI / 2);
		public const float Pi = PI;

		private static readonly Random _random = new Random();

		public static float Random(float min, float max)
		{
			return min + (float)_random.NextDouble() * (max - min);
		}

		/// <summary>
		/// A whole number from <paramref name="min"/> to <paramref name="max"/>, both included.
		/// </summary>
		public static int Random(int min, int max)
		{
			return max < min ? min : _random.Next(min, max + 1);
		}

		/// <summary>
		/// A colour between <paramref name="min"/> and <paramref name="max"/>, at one random point.
		/// </summary>
		public static Color Random(Color min, Color max)
		{
			var k = (float)_random.NextDouble();
			return new Color(LerpByte(min.R, max.R, k), LerpByte(min.G, max.G, k), LerpByte(min.B, max.B, k), LerpByte(min.A, max.A, k));
		}

		private static byte LerpByte(byte a, byte b, float k)
		{
			return (byte)Math.Round(a + (b - a) * k);
		}

		public static float Lerp(float a, float b, float t)
		{
			return a + (b - a) * t;
		}

		public static float Saturate(float value)
		{
			return Clamp(value, 0, 1);
		}

		public static float Clamp(float value, float min, float max)
		{
			return value < min ? min : value > max ? max : value;
		}

		public static bool Equal(float a, float b, float epsilon = 0.0001f)
		{
			return Math.Abs(a - b) <= epsilon;
		}

		public static float Abs(float value) => Math.Abs(value);
		public static float Min(float a, float b) => Math.Min(a, b);
		public static int Min(int a, int b) => Math.Min(a, b);
		public static float Max(float a, float b) => Math.Max(a, b);
		public static float Sqrt(float value) => (float)Math.Sqrt(value);
		public static float Sin(float value) => (float)Math.Sin(value);
		public static float Cos(float value) => (float)Math.Cos(value);
		public static float Atan2(float y, float x) => (float)Math.Atan2(y, x);

		/// <summary>
		/// A shuffled copy of the list.
		/// </summary>
		public static System.Collections.Generic.List<T> Randomize<T>(System.Collections.Generic.List<T> list)
		{
			var result = new System.Collections.Generic.List<T>(list);
			for (var i = result.Count - 1; i > 0; i--)
			{
				var j = _random.Next(i + 1);
				var item = result[i];
				result[i] = result[j];
				result[j] = item;
			}
			return result;
		}
		public static float Floor(float value) => (float)Math.Floor(value);
		public static float Round(float value) => (float)Math.Round(value);
	}
}
