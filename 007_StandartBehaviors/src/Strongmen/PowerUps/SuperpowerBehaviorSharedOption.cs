/*
 * Shared options type binding the superpower to its internal options; no members of its own.
 */
using Moon.Framework.Core;
using Moon.Framework.Mathematics;
using Moon.Framework.Objects.Behaviors;
using Moon.Framework.Objects.Models.Abstracts;

namespace StandartBehaviors.Strongmen.PowerUps
{
    [GenerateBooster]
    public class SuperpowerBehaviorSharedOption: BasicPowerUpSharedOptions<SuperpowerBehaviorInternalOption>
    {

    }
}
