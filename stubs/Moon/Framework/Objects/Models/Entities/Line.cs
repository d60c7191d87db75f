// Stand-in for the Moon engine's line object (a road on a map).
using Moon.Framework.Objects.Models.Abstracts;

namespace Moon.Framework.Objects.Models.Entities
{
	public class Line : VisualObject
	{
	}
}
