/*
 * Superpower power-up. After reaching the GUI it raises an activation event carrying the speed
 * multiplier. A timer then raises the deactivation event after Timeout.
 */
using Moon.Framework.Objects.Behaviors;

namespace StandartBehaviors.Strongmen.PowerUps
{
    public class SuperpowerBehavior : BasicPowerUpBehavior<SuperpowerBehaviorSharedOption, SuperpowerBehaviorInternalOption>
    {
        protected override MoveToGuiConfiguration MoveToGuiConfiguration => MoveToGuiConfiguration.Power;

        /// <summary>
        /// A single event instance, reused and re-filled on each activation.
        /// </summary>
        private readonly EventDataSuperpowerActivated _activated = new EventDataSuperpowerActivated();

        public override void MovedToGui()
        {
            _activated.VelocityScale = Options.InternalOptions.SpeedMultiply;

            Scene.BehaviorEventsManager.RiseEvent(_activated);
            Timer.StartTimer(Sender.Scene, (a, ee) =>
              {
                  Scene.BehaviorEventsManager.RiseEvent(EventDataSuperpowerDeactivated.Default);
              }, Options.InternalOptions.Timeout);
        }
    }
}
