// Stand-in for the Moon engine's debug drawing hook of a behaviour.
using Moon.Framework.Objects.Models.Abstracts;

namespace Moon.Framework.Objects.Behaviors
{
	public interface IBehaviorDebugRender
	{
		void DebugRender(EditorRenderArgs e);
	}
}
