// Stand-in for the Moon engine's prefab options with default editor hooks.
using Moon.Framework.Objects.Models.Abstracts;
using Moon.Framework.Objects.Models.Scripting;

namespace Moon.Framework.Objects.Behaviors
{
	public class BasicPrefabBehaviorOptions<TInternal> : BehaviorOptions where TInternal : PrefabInternalOptions, new()
	{
		public TInternal InternalOptions { get; set; } = new TInternal();

		public virtual void OnSynchronizeOptions(IPrefabContext context)
		{
		}

		public virtual void OnEditorRender(PrefabOptionsEditorRenderArgs e)
		{
		}
	}
}
