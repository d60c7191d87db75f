// Stand-in for the Moon engine's prefab options: shared options that carry internal options.
using Moon.Framework.Objects.Models.Abstracts;

namespace Moon.Framework.Objects.Models.Scripting
{
	public abstract class PrefabBehaviorOptions<TInternal> : BehaviorOptions
	{
		public TInternal InternalOptions { get; set; }

		/// <summary>
		/// The editor calls this when the prefab's items change.
		/// </summary>
		public abstract void OnSynchronizeOptions(IPrefabContext context);
	}
}
