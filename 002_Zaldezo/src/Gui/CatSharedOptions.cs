/*
 * Ties the cat's internal options to its prefab; synchronizing options does nothing.
 */
using Moon.Framework.Core;
using Moon.Framework.Objects.Models.Scripting;

namespace Zaldezo.Gui
{
	[GenerateBooster]
	public class CatSharedOptions : PrefabBehaviorOptions<CatInternalOptions>
	{
		public override void OnSynchronizeOptions(IPrefabContext context)
		{
		}
	}
}
