/*
 * Waits for the bottom-to-top animation to finish, then sets the controller to the top idle state.
 */
using StandartBehaviors.Strongmen.Elements.Traps;
using Moon.Framework.Objects.Behaviors.States;

namespace StandartBehaviors.Strongmen.Enemies
{
    public class ThornsStateBottomToTop : ThornsState
    {
        public override void AfterUpdate()
        {
            base.AfterUpdate();

            // Checked every frame after the base update; while the animation still runs, this
            // state stays active.
            if(!IsAnimationExecuting())
            {
                Controller.SetState<ThornsStateTopIdle>();
            }
        }
    }
}
