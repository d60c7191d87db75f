/*
 * Manual move state that takes the lift from the node it started on to the next one. Activation
 * records the current node and resets a timer. Each update keeps the animation in LiftStateMove,
 * clears Enabled once more than half a second has passed, and advances the path. When the path
 * reports arrival, it raises MovedToTargetPoint with the reached index if a standing player is
 * aboard, then returns to ManualLiftIdle.
 */
using Moon.Framework.Mathematics;
using Moon.Framework.Objects;
using Moon.Framework.Objects.Models.Scripting;
using Moon.Framework.Script.NativeExecutor;
using System.Collections.Generic;

namespace Zaldezo.Controls
{
    public class ManualLiftMoveNext : ManualLiftState
    {
        private LiftNode _current;
        private float _time;

        public override void StateActivated()
        {
            base.StateActivated();
            _current = Controller.Behavior.Path.FindCurentNode();
            _time = 0f;
        }

        public override void StateDeactivated()
        {
            base.StateDeactivated();
            // Leaving the state always leaves Enabled false, so ManualLiftIdle does not restart a
            // move until something enables the lift again.
            if (Controller.Behavior.Enabled)
            {
                Controller.Behavior.Enabled = false;
            }
        }

        public override void Update()
        {
            Controller.Behavior.LiftController.SetState<LiftStateMove>(0f);
            if (_time > 0.5f)
            {
                if (Controller.Behavior.Enabled)
                {
                    Controller.Behavior.Enabled = false;
                }
            }
            int index;
            if (!Controller.Behavior.Path.MoveToNextNode(_current, out index))
            {
                if (Controller.Behavior.PlayerStayOnLift() && Controller.Behavior.Options.MovedToTargetPoint != null)
                {
                    Controller.Behavior.Options.MovedToTargetPoint.Rise(Controller.Behavior.Sender, new Dictionary<string, object>
                    {
                        {
                            "index",
                            index
                        }
                    }, ScriptParametersMode.ProtocolWithLegacy, false);
                }
                Controller.SetState<ManualLiftIdle>(0f);
            }
            // The timer grows after the check, so the first update sees 0 and clearing starts on a
            // later frame.
            _time += Controller.Time;
        }
    }
}
