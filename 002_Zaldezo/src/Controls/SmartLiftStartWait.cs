/*
 * Auto state that holds the lift idle before it leaves with a player. A standing player must stay
 * longer than StartWaitTime before SmartLiftMoveNext starts. A player who is aboard but moving
 * resets the count, and an empty lift returns to SmartLiftWaitIdle.
 */
using Moon.Framework.Mathematics;
using Moon.Framework.Objects;
using Moon.Framework.Objects.Behaviors;
using Moon.Framework.Objects.Behaviors.CameraController;

namespace Zaldezo.Controls
{
    public class SmartLiftStartWait : SmartLiftState
    {
        private float _time;

        public override void StateActivated()
        {
            _time = 0f;
        }

        public override void Update()
        {
            Controller.Behavior.LiftController.SetIdleState();
            if (Controller.Behavior.PlayerStayOnLift())
            {
                if (_time > Controller.Behavior.Options.InternalOptions.StartWaitTime)
                {
                    Controller.SetState<SmartLiftMoveNext>(0f);
                }
            }
            else if (Controller.Behavior.PlayerOnLift())
            {
                _time = 0f;
            }
            else
            {
                Controller.SetState<SmartLiftWaitIdle>(0f);
            }
            // After a reset the count restarts at one frame's time, because the addition follows
            // every branch.
            _time += Controller.Time;
        }
    }
}
