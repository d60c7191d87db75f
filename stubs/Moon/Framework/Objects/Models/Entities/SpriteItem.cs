// Stand-in for the Moon engine's sprite: nothing is drawn.
using Moon.Framework.Objects.Models.Abstracts;

namespace Moon.Framework.Objects.Models.Entities
{
	public class SpriteItem : VisualObject
	{
	}
}
