// Stand-in for the Moon engine's axis-aligned bounds.
namespace Moon.Framework.Mathematics.Geometry
{
	public class Bounds
	{
		public Vector Min;
		public Vector Max;

		public Bounds(Vector min, Vector max)
		{
			Min = min;
			Max = max;
		}

		public float Width => Max.x - Min.x;
		public float Height => Max.y - Min.y;
		public Vector Center => (Min + Max) / 2;
	}
}
