/*
 * Internal options for coins; adds nothing to the base power-up options.
 */
using Moon.Framework.Core;
using Moon.Framework.Mathematics;
using Moon.Framework.Objects.Behaviors;

namespace StandartBehaviors.Strongmen.PowerUps
{
	[GenerateBooster]
	public class CoinBehaviorInternalOptions : BasicPowerUpInternalOptions
	{
	}
}
