/*
 * Coin power-up. It flies to the GUI coin position and raises a coin-picked event when taken.
 * While a magnet is on, it chases the player when close enough.
 */
using Moon.Framework.Mathematics;
using Moon.Framework.Objects.Behaviors;
using Moon.Framework.Objects.Models.Components.Animations;

namespace StandartBehaviors.Strongmen.PowerUps
{
    public class CoinBehavior : BasicPowerUpBehavior<CoinBehaviorSharedOptions, CoinBehaviorInternalOptions>
	{
		private bool _goAfterPlayer;
		private float _range;

        protected override MoveToGuiConfiguration MoveToGuiConfiguration => MoveToGuiConfiguration.Coin;

        protected override Vector ScreenPosition
		{
			get
			{
				var coin = Scene.BehaviorEventsManager.ListenEvent<EventDataGuiCoinPosition>(this);

				if (coin != null)
					return coin.Position;

				return base.ScreenPosition;
			}
		}


		public override void Picked()
		{
			base.Picked();
			Scene.BehaviorEventsManager.RiseEvent(EventDataCoinPicked.Default);
		}

		public override void MovedToGui()
		{
		}

		public override void OnUpdateFrame()
		{
			// Once the sensor has fired, the chase logic stops.
			if (Sensor.IsActive)
				return;

			// A magnet activation stores its range and turns chasing on; a deactivation event in
			// the same frame turns it off again.
			var magnet = Scene.BehaviorEventsManager.ListenEvent<EventDataMagnetActivated>(this);

			if (magnet != null)
			{
				_range = magnet.Range;
				_goAfterPlayer = true;
			}

			var magnetDeactivated = Scene.BehaviorEventsManager.ListenEvent<EventDataMagnetDeactivated>(this);

			if (magnetDeactivated != null)
			{
				_goAfterPlayer = false;
			}

			if (_goAfterPlayer)
			{
				var position = Scene.BehaviorEventsManager.ListenEvent<EventDataPlayerChangePosition>(this);

				if (position != null)
				{
					var posVector = new Vector(position.PlayerFixturePositionX, position.PlayerFixturePositionY, position.PlayerFixturePositionZ);

					var vectorBetween = posVector - Sender.AbsolutePosition;

					// Example: range 300 and distance 200 with no translate running starts a 0.25
					// translate to the player, which forces the sensor active when it ends.
					if (vectorBetween.GetLength() < _range)
					{
						if (Sender.TranslateAnimation.Executing == false)
						{
							Sender.TranslateAnimation.SetTranslate(posVector, 0.25f);
							Sender.TranslateAnimation.StartAsync().Callback = a =>
								{
									Sensor.ForceActive = true;
								};
						}
					}

					// Inside the player's fixture radius (say 40 < 50), the translate is stopped
					// and the pick is forced at once.
					if (vectorBetween.GetLength() < position.FixtureRadius)
					{
						Sender.TranslateAnimation.Stop();
						Sensor.ForceActive = true;
					}
				}
			}
		}
	}
}
