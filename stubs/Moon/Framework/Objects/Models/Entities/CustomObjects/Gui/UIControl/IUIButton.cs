// Stand-in for the Moon engine's GUI button.
namespace Moon.Framework.Objects.Models.Entities.CustomObjects.Gui.UIControl
{
	public interface IUIButton
	{
	}
}
