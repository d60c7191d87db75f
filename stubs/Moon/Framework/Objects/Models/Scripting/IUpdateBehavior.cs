// Stand-in for the Moon engine's per-frame hook of a behaviour.
using Moon.Framework.Objects.Models.Scenes;

namespace Moon.Framework.Objects.Models.Scripting
{
	public interface IUpdateBehavior
	{
		void Update(UpdateArgs e);
	}
}
