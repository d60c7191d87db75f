using Moon.Framework.Objects;
using Moon.Framework.Objects.Models.Scenes;

namespace Zaldezo
{
	/// <summary>
	/// A behaviour that the scene loads and updates itself, in its UpdateOrder group.
	/// </summary>
	public interface IOrderedUpdate
	{
		/// <summary>
		/// Called while the scene gathers its behaviours, before any of them loads.
		/// </summary>
		void Preload();

		void Load(LoadArgs e);

		void Update(UpdateArgs e);

		UpdateOrder GetUpdateOrder();
	}
}
