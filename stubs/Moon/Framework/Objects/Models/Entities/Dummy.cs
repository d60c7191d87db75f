// Stand-in for the Moon engine's empty object (a point with children).
using Moon.Framework.Objects.Models.Abstracts;

namespace Moon.Framework.Objects.Models.Entities
{
	public class Dummy : VisualObject
	{
	}
}
