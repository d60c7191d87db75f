// Stand-in for the Moon engine's prefab instance: an object that holds a prefab's items.
using Moon.Framework.Objects.Models.Abstracts;

namespace Moon.Framework.Objects.Models.Entities
{
	public class Prefab : VisualObject
	{
	}
}
