// Stand-in for the Moon engine's physics library vector (2D), as its joints hand it out.
using System;

namespace Moon.Framework.FarseerPhysics.Common
{
	public struct Vector2
	{
		public float X;
		public float Y;

		public Vector2(float x, float y)
		{
			X = x;
			Y = y;
		}

		public float Length()
		{
			return (float)Math.Sqrt(X * X + Y * Y);
		}
	}
}
