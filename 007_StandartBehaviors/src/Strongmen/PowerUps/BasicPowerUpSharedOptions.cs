/*
 * Shared prefab options for power-ups, typed by their internal options; no members of its own.
 */
using Moon.Framework.Core;
using Moon.Framework.Mathematics;
using Moon.Framework.Objects.Behaviors;
using Moon.Framework.Objects.Models.Abstracts;

namespace StandartBehaviors.Strongmen.PowerUps
{
    public class BasicPowerUpSharedOptions<TInternalOptions> : BasicPrefabBehaviorOptions<TInternalOptions>
      where TInternalOptions : BasicPowerUpInternalOptions, new()
    {
    }
}
