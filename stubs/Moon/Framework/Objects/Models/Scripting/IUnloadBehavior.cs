// Stand-in for the Moon engine's behaviour that is told when its scene unloads.
namespace Moon.Framework.Objects.Models.Scripting
{
	public interface IUnloadBehavior
	{
		void Unload(LoadArgs e);
	}
}
