/*
 * Magnet power-up. After reaching the GUI it raises a magnet-activated event with the configured
 * range. A timer raises magnet-deactivated after Timeout, and coins chase the player between the
 * two events.
 */
using Moon.Framework.Objects.Behaviors;

namespace StandartBehaviors.Strongmen.PowerUps
{
    public class MagnetBehavior : BasicPowerUpBehavior<MagnetBehaviorSharedOption, MagnetBehaviorInternalOption>
    {
        protected override MoveToGuiConfiguration MoveToGuiConfiguration => MoveToGuiConfiguration.Power;

        /// <summary>
        /// A single event instance, reused and re-filled with the range on each activation.
        /// </summary>
        private readonly EventDataMagnetActivated _activated = new EventDataMagnetActivated();

        public override void MovedToGui()
        {
            _activated.Range = Options.InternalOptions.Range;

            Scene.BehaviorEventsManager.RiseEvent(_activated);
            Timer.StartTimer(Sender.Scene, (a, ee) =>
            {
                Scene.BehaviorEventsManager.RiseEvent(EventDataMagnetDeactivated.Default);
            }, Options.InternalOptions.Timeout);
        }
    }
}
