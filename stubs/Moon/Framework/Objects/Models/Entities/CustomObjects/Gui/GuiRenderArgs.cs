// Stand-in for the Moon engine's GUI drawing arguments.
namespace Moon.Framework.Objects.Models.Entities.CustomObjects.Gui
{
	public class GuiRenderArgs
	{
	}
}
