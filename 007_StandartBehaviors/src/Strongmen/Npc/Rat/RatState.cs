/*
 * Rat animation states: after every update RatState calls CheskStateShange, which RatStateRun
 * overrides to drive the body sideways.
 */
using Moon.Framework.Mathematics;
using Moon.Framework.Objects.Behaviors.States;
namespace StandartBehaviors.Strongmen.Npc.Rat
{
    public class RatState : AnimationState<RatController>
    {
        public override void AfterUpdate()
        {
            CheskStateShange();
        }
        public virtual void CheskStateShange()
        {
        }
    }

    public class RatStateRun : RatState
    {
        public float Direction = 1;
        public override void CheskStateShange()
        {

            // Velocity is Direction times the configured speed, e.g. -1 × 2 = -2.
            Controller.Behavior.Sender.PhisicalBody.LinearVelocityX = Direction * Controller.Behavior.Options.InternalOptions.Velocity;
            // Only the sign of ScaleX changes, so the sprite faces the movement direction while
            // keeping its size.
            Controller.Behavior.Sender.ScaleX = Direction * MathF.Abs(Controller.Behavior.Sender.ScaleX);
        }
    }
}
