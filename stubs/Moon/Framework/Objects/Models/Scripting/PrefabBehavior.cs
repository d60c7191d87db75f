// Stand-in for the Moon engine's prefab behaviour: shared options with their internal options, and
// the items of the prefab.
using Moon.Framework.Objects.Models.Abstracts;

namespace Moon.Framework.Objects.Models.Scripting
{
	public abstract class PrefabBehavior<TShared> : Behavior<VisualObject, TShared>
	{
		/// <summary>
		/// Shortcut for Options.InternalOptions.
		/// </summary>
		public dynamic InternalOptions => ((dynamic)Options).InternalOptions;

		public IPrefabContext PrefabContext => new PrefabContext(Sender);
	}
}
