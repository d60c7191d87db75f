using Moon.Framework.Objects;
using Moon.Framework.Objects.Models.Scenes;
using Moon.Framework.Objects.Models.Scripting;

namespace Zaldezo
{
	/// <summary>
	/// A prefab behaviour that loads and updates with the engine's frames, on its own, outside the
	/// scene's ordered groups (the GUI's cat, for one).
	/// </summary>
	public abstract class ZaldezoIndependentPrefabBehaviorBase<TOptions> : PrefabBehavior<TOptions>, ILoadBehavior, IUpdateBehavior
	{
		public virtual void Load(LoadArgs e)
		{
		}

		public virtual void Update(UpdateArgs e)
		{
		}
	}
}
