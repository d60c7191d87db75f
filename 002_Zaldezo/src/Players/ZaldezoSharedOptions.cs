/*
 * Hero prefab options over ZaldezoInternalOptions; synchronizing options does nothing here.
 */
using Moon.Framework.Core;
using Moon.Framework.Objects.Models.Scripting;

namespace Zaldezo.Players
{
	[GenerateBooster]
	public class ZaldezoSharedOptions : PrefabBehaviorOptions<ZaldezoInternalOptions>
	{
		public override void OnSynchronizeOptions(IPrefabContext context)
		{
		}
	}
}
