// Stand-in for the Moon engine's skeleton object: its animations are components.
using Moon.Framework.Objects.Models.Abstracts;

namespace Moon.Framework.Objects.Models.Entities
{
	public class Skeleton : VisualObject
	{
	}
}
