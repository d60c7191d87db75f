/*
 * Shared rat prefab options; ReverseDirection makes the rat start moving with direction -1.
 */
using Moon.Framework.Objects.Behaviors;

namespace StandartBehaviors.Strongmen.Npc.Rat
{
    public class RatBehaviorSharedOptions : BasicPrefabBehaviorOptions<RatBehaviorInternalOptions>
    {

        public bool ReverseDirection { get; set; }
    }
}
