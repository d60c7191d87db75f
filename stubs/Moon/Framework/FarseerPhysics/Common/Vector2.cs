// Stand-in for the physics library's 2D vector, as the engine's joints hand it out.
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
