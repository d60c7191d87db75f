// Stand-in for the Moon engine's GUI area: touch handlers on a rectangle of the screen.
using Moon.Framework.Objects.Models.Abstracts;

namespace Moon.Framework.Objects.Models.Entities.CustomObjects.Gui
{
	public class GuiArea : VisualObject
	{
	}
}
