// Stand-in for the Moon engine's text object: it keeps its text, empty until it is given one.
using Moon.Framework.Objects.Models.Abstracts;

namespace Moon.Framework.Objects.Models.Entities
{
	public class TextItem : VisualObject
	{
		public string Text { get; set; } = string.Empty;

		public float[] AlphaMap { get; private set; }

		public void SetAlphaMap(float[] alphaMap)
		{
			AlphaMap = alphaMap;
		}

		/// <summary>
		/// The laid-out text, in the text's own units.
		/// </summary>
		public FontString GetFontString()
		{
			return new FontString(Text);
		}
	}
}
