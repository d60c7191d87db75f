// Stand-in for the Moon engine's GUI drawing hook of a behaviour.
using Moon.Framework.Objects.Models.Entities.CustomObjects.Gui;

namespace Moon.Framework.Objects.Models.Scripting
{
	public interface IGuiRenderBehavior
	{
		void UpdateRenderTarget(GuiRenderArgs e);
	}
}
