/*
 * Animation state controller for a BoxBehavior; it passes the behavior and the lazy flag straight
 * to its base and adds nothing else.
 */
using Moon.Framework.Core;
using Moon.Framework.Objects;
using Moon.Framework.Objects.Behaviors.States;

namespace Zaldezo.Controls
{
    public class BoxController : AnimationStateController<BoxBehavior>
    {
        public BoxController(BoxBehavior behavior, bool forceLazy = false) :  base(behavior, forceLazy)
        {
        }
    }
}
