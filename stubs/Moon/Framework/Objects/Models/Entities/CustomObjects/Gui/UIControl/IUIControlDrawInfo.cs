// Stand-in for the Moon engine's drawing state of a GUI control.
namespace Moon.Framework.Objects.Models.Entities.CustomObjects.Gui.UIControl
{
	public interface IUIControlDrawInfo
	{
	}
}
