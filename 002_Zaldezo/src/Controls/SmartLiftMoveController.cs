/*
 * State controller for lift movement states that holds the lift behavior and the frame time its
 * states read.
 */
using Moon.Framework.Objects.Behaviors.States;

namespace Zaldezo.Controls
{
    public class SmartLiftMoveController : StateController
    {
        public SmartLiftBehavior Behavior;

        public float Time;

        public SmartLiftMoveController(SmartLiftBehavior behavior)
        {
            Behavior = behavior;
        }
    }
}
