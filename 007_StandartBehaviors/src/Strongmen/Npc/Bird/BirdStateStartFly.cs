/*
 * Start-fly state that hands control to BirdStateFly once its own animation has stopped executing,
 * checked on every state-change poll.
 */
namespace StandartBehaviors.Strongmen.Npc.Bird
{
    using Moon.Framework.Mathematics;

    public class BirdStateStartFly : BirdState
    {
        private Vector _velocity;

        public override void CheskStateShange()
        {
            if (!this.IsAnimationExecuting())
            {
                this.Controller.SetState<BirdStateFly>();
            }
        }

        public override void StateActivated()
        {
            base.StateActivated();
        }
    }
}
