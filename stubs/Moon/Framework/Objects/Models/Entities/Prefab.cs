// Stand-in for the Moon engine's prefab instance: an object that holds a prefab's items, from its
// prefab scene.
using Moon.Framework.Objects.Models.Abstracts;

namespace Moon.Framework.Objects.Models.Entities
{
	public class Prefab : VisualObject
	{
		/// <summary>
		/// The prefab scene whose items it shows.
		/// </summary>
		public string PrefabScene { get; set; }

		/// <summary>
		/// A copy of the prefab with its items, added beside it.
		/// </summary>
		public Prefab FastClone()
		{
			var clone = (Prefab)AddClone();
			clone.PrefabScene = PrefabScene;
			return clone;
		}
	}
}
