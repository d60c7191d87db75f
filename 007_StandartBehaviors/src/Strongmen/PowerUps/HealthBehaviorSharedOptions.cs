/*
 * Shared options type binding health pickups to their internal options.
 */
using Moon.Framework.Core;
using Moon.Framework.Objects.Behaviors;

namespace StandartBehaviors.Strongmen.PowerUps
{
    [GenerateBooster]
    public class HealthBehaviorSharedOptions: BasicPowerUpSharedOptions<HealthBehaviorInternalOptions>
    {
    }
}
