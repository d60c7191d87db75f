// Stand-in for the Moon engine's axis-aligned bounds, grown by the points tested against them.
namespace Moon.Framework.Mathematics.Geometry
{
	public class Bounds
	{
		public Vector Min = new Vector(float.MaxValue, float.MaxValue, float.MaxValue);
		public Vector Max = new Vector(float.MinValue, float.MinValue, float.MinValue);

		public Bounds()
		{
		}

		public Bounds(float x, float y, float width, float height)
		{
			Min = new Vector(x, y);
			Max = new Vector(x + width, y + height);
		}

		/// <summary>
		/// Grows the bounds to hold <paramref name="point"/>.
		/// </summary>
		public void Test(Vector point)
		{
			Min = new Vector(System.Math.Min(Min.x, point.x), System.Math.Min(Min.y, point.y), System.Math.Min(Min.z, point.z));
			Max = new Vector(System.Math.Max(Max.x, point.x), System.Math.Max(Max.y, point.y), System.Math.Max(Max.z, point.z));
		}

		public bool ContainsXY(Vector point)
		{
			return point.x >= Min.x && point.x <= Max.x && point.y >= Min.y && point.y <= Max.y;
		}

		public Vector GetSize()
		{
			return Max - Min;
		}

		public Vector GetCenter()
		{
			return (Min + Max) / 2;
		}
	}
}
