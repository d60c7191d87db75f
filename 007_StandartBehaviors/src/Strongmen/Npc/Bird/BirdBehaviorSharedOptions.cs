/*
 * Shared bird prefab options built on BirdBehaviorInternalOptions, adding only a ReverseDirection
 * flag.
 */
using Moon.Framework.Core;
using Moon.Framework.Engine;
using Moon.Framework.Mathematics;
using Moon.Framework.Objects.Behaviors;
using Moon.Framework.Objects.Models.Abstracts;

namespace StandartBehaviors.Strongmen.Npc.Bird
{
    [GenerateBooster]
    public class BirdBehaviorSharedOptions : BasicPrefabBehaviorOptions<BirdBehaviorInternalOptions>
    {
        public bool ReverseDirection { get; set; }
    }
}
