/*
 * Internal options for health pickups.
 */
using Moon.Framework.Core;
using Moon.Framework.Mathematics;
using Moon.Framework.Objects.Behaviors;
using Moon.Framework.Objects.Models.Abstracts;

namespace StandartBehaviors.Strongmen.PowerUps
{
	[GenerateBooster]
	public class HealthBehaviorInternalOptions : BasicPowerUpInternalOptions
	{
		/// <summary>
		/// Used for both x and y in the pick scale animation; z stays 1.
		/// </summary>
		public float PickedScale { get; set; }
	}
}
