// Stand-in for the Moon engine's per-frame hook of a behaviour, without arguments.
namespace Moon.Framework.Objects.Models.Scripting
{
	public interface IUpdateFrameBehavior
	{
		void UpdateFrame();
	}
}
