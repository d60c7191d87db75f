/*
 * Superpower options. Timeout is passed to the deactivation timer. SpeedMultiply defaults to 1.5
 * and is sent as the velocity scale.
 */
using Moon.Framework.Core;
using Moon.Framework.Mathematics;
using Moon.Framework.Objects.Behaviors;

namespace StandartBehaviors.Strongmen.PowerUps
{
	[GenerateBooster]
	public class SuperpowerBehaviorInternalOption : BasicPowerUpInternalOptions
	{
		public float Timeout { get; set; }

		private  float _speedMultiply= 1.5f;

		public float SpeedMultiply
		{
			get { return _speedMultiply; }
			set { _speedMultiply = value; }
		}

	}
}
