/*
 * Auto state between hops: after arriving, the lift idles and moves on once a standing player has
 * stayed longer than WaitTime. For example, with WaitTime 2 the lift departs just after two
 * seconds. A moving player aboard resets the timer, and an empty lift returns to
 * SmartLiftWaitIdle.
 */
using Moon.Framework.Mathematics;

namespace Zaldezo.Controls
{
    public class SmartLiftWaitNextMove : SmartLiftState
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
                if (_time > Controller.Behavior.Options.InternalOptions.WaitTime)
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
            _time += Controller.Time;
        }
    }
}
