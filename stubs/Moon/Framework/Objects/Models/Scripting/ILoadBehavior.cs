// Stand-in for the Moon engine's load hook of a behaviour.
namespace Moon.Framework.Objects.Models.Scripting
{
	public interface ILoadBehavior
	{
		void Load(LoadArgs e);
	}
}
