// Stand-in for the Moon engine's colour (r, g, b, a in 0..1).
namespace Moon.Framework.Mathematics
{
	public struct Color
	{
		public float r;
		public float g;
		public float b;
		public float a;

		public Color(float r, float g, float b, float a = 1)
		{
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}

		public static readonly Color White = new Color(1, 1, 1);
		public static readonly Color Red = new Color(1, 0, 0);
		public static readonly Color Green = new Color(0, 1, 0);
		public static readonly Color Blue = new Color(0, 0, 1);
		public static readonly Color Yellow = new Color(1, 1, 0);
		public static readonly Color Black = new Color(0, 0, 0);
	}
}
