// Stand-in for the Moon engine's image component of a sprite.
using Moon.Framework.Objects.Models.Resources;

namespace Moon.Framework.Objects.Models.Components
{
	public class SpriteImageComponent : BasicComponent
	{
		public ResourceImage Image { get; set; }
	}
}
