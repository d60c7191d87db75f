// Stand-in for the Moon engine's colour: red, green, blue and alpha bytes.
namespace Moon.Framework.Mathematics
{
	public struct Color
	{
		public byte R;
		public byte G;
		public byte B;
		public byte A;

		public Color(byte r, byte g, byte b, byte a)
		{
			R = r;
			G = g;
			B = b;
			A = a;
		}
	}
}
