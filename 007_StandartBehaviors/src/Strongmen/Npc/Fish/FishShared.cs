/*
 * Shared fish prefab options over FishInternal; OnSynchronizeOptions has an empty body, so
 * synchronizing changes nothing.
 */
using Moon.Framework.Core;
using Moon.Framework.Objects.Models.Abstracts;
using Moon.Framework.Objects.Models.Scripting;

namespace StandartBehaviors.Strongmen.Npc.Fish
{
    [GenerateBooster]
    public class FishShared : PrefabBehaviorOptions<FishInternal>
    {
        public override void OnSynchronizeOptions(IPrefabContext context)
        {
        }
    }
}
