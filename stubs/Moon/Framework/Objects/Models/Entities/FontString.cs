// Stand-in for the Moon engine's laid-out text: glyphs of a fixed size (10 wide, 20 high), one row per line.
using Moon.Framework.Mathematics;
using Moon.Framework.Mathematics.Geometry;

namespace Moon.Framework.Objects.Models.Entities
{
	public class FontString
	{
		private const float GlyphWidth = 10;
		private const float LineHeight = 20;

		public FontString(string text)
		{
			var lines = (text ?? string.Empty).Split('\n');
			var width = 0;
			foreach (var line in lines)
				width = System.Math.Max(width, line.Length);
			Bounds = new Bounds(Vector.Empty, new Vector(width * GlyphWidth, lines.Length * LineHeight));
		}

		public Bounds Bounds { get; }
	}
}
