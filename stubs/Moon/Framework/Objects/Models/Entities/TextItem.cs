// Stand-in for the Moon engine's text object: it keeps its text.
using Moon.Framework.Objects.Models.Abstracts;

namespace Moon.Framework.Objects.Models.Entities
{
	public class TextItem : VisualObject
	{
		public string Text { get; set; }
	}
}
