// Stand-in for the Moon engine's colour: red, green, blue and alpha bytes, packed as one value.
namespace Moon.Framework.Mathematics
{
	public struct Color
	{
		public byte R;
		public byte G;
		public byte B;
		public byte A;

		public Color(byte r, byte g, byte b, byte a = 255)
		{
			R = r;
			G = g;
			B = b;
			A = a;
		}

		/// <summary>
		/// From the packed value (alpha in the high byte, then blue, green and red).
		/// </summary>
		public Color(uint value)
			: this((byte)value, (byte)(value >> 8), (byte)(value >> 16), (byte)(value >> 24))
		{
		}

		public Color(Color color, byte alpha)
			: this(color.R, color.G, color.B, alpha)
		{
		}

		public uint Value => (uint)(A << 24 | B << 16 | G << 8 | R);

		/// <summary>
		/// The colour with its alpha scaled by <paramref name="alpha"/> (0 to 1).
		/// </summary>
		public Color MakeTransparent(float alpha)
		{
			return new Color(this, (byte)(A * MathF.Saturate(alpha)));
		}

		public static readonly Color White = new Color(255, 255, 255);
		public static readonly Color Red = new Color(255, 0, 0);
		public static readonly Color Green = new Color(0, 128, 0);
		public static readonly Color Blue = new Color(0, 0, 255);
		public static readonly Color Yellow = new Color(255, 255, 0);
		public static readonly Color DarkGreen = new Color(0, 100, 0);
		public static readonly Color DarkRed = new Color(139, 0, 0);
		public static readonly Color IndianRed = new Color(205, 92, 92);
		public static readonly Color LightGreen = new Color(144, 238, 144);
	}
}
