/*
 * Shared options type binding coins to their internal options.
 */
using Moon.Framework.Core;

namespace StandartBehaviors.Strongmen.PowerUps
{
    [GenerateBooster]
    public class CoinBehaviorSharedOptions: BasicPowerUpSharedOptions<CoinBehaviorInternalOptions>
    {
    }
}
