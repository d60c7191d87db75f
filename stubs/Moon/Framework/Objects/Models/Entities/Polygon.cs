// Stand-in for the Moon engine's polygon object.
using Moon.Framework.Objects.Models.Abstracts;

namespace Moon.Framework.Objects.Models.Entities
{
	public class Polygon : VisualObject
	{
	}
}
