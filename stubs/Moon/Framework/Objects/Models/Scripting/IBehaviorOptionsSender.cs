// Stand-in for the Moon engine's mark of a behaviour whose options the editor sends it.
namespace Moon.Framework.Objects.Models.Scripting
{
	public interface IBehaviorOptionsSender
	{
	}
}
