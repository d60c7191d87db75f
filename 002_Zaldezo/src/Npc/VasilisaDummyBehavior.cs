using Moon.Framework.Core;
using Moon.Framework.Objects.Behaviors;
using Moon.Framework.Objects.Models.Abstracts;

namespace Zaldezo.Npc
{
	[GenerateBooster]
	public class VasilisaDummySharedOptions : BasicPrefabBehaviorOptions<PrefabInternalOptions>
	{
	}

	/// <summary>
	/// Vasilisa where she only stands in a level: the map draws her with her sprite.
	/// </summary>
	public class VasilisaDummyBehavior : ZaldezoPrefabBehaviorBase<VasilisaDummySharedOptions>
	{
	}
}
