// Stand-in for the Moon engine's listener of option setters in the editor.
namespace Moon.Framework.Core
{
	public interface ISetterListener
	{
	}
}
