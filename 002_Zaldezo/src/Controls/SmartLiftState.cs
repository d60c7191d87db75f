/*
 * Base type for the lift move states, typed to SmartLiftMoveController; it adds nothing.
 */
using Moon.Framework.Objects;
using Moon.Framework.Objects.Behaviors.States;

namespace Zaldezo.Controls
{
    public class SmartLiftState : State<SmartLiftMoveController>
    {

    }
}
