/*
 * Waits for the top-to-bottom animation to finish, then sets the controller to the bottom idle
 * state.
 */
using StandartBehaviors.Strongmen.Elements.Traps;
using Moon.Framework.Objects.Behaviors.States;

namespace StandartBehaviors.Strongmen.Enemies
{
    public class ThornsStateTopToBottom : ThornsState
    {
        public override void AfterUpdate()
        {
            base.AfterUpdate();

            // Checked every frame after the base update; while the animation still runs, this
            // state stays active.
            if(!IsAnimationExecuting())
            {
                Controller.SetState<ThornsStateBottomIdle>();
            }
        }
    }
}
