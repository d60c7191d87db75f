using Moon.Framework.Core;
using Moon.Framework.Objects.Models.Scripting;

namespace Zaldezo.Players
{
	[GenerateBooster]
	public class WolfSharedOptions : PrefabBehaviorOptions<WolfInternalOptions>
	{
		public override void OnSynchronizeOptions(IPrefabContext context)
		{
		}
	}
}
