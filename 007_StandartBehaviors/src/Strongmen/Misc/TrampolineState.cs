/*
 * Three transitional trampoline states that each frame, after the base update, wait for the
 * current animation to finish and then hand the controller to an idle state: enable and activate
 * end in the enabled idle, disable in the disabled idle.
 */
using Moon.Framework.Objects.Behaviors.States;

namespace StandartBehaviors.Strongmen.Misc
{
    public class TrampolineStateEnable : TrampolineState
    {
        public override void AfterUpdate()
        {
            base.AfterUpdate();

            if (!IsAnimationExecuting())
            {
                Controller.SetState<TrampolineStateIdleEnabled>(0f);
            }
        }
    }

    public class TrampolineStateDisable : TrampolineState
    {
        public override void AfterUpdate()
        {
            base.AfterUpdate();

            if (!IsAnimationExecuting())
            {
                Controller.SetState<TrampolineStateIdleDisabled>(0f);
            }
        }
    }

    public class TrampolineStateActivate : TrampolineState
    {
        public override void AfterUpdate()
        {
            base.AfterUpdate();

            // Activation also returns to the enabled idle, so the trampoline stays enabled
            // afterwards.
            if (!IsAnimationExecuting())
            {
                Controller.SetState<TrampolineStateIdleEnabled>(0f);
            }
        }
    }
}
