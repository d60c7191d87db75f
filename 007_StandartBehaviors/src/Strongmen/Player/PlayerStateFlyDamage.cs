/*
 * Airborne damage reaction with the same DamageVelocity push and exit rules as ground damage. As a
 * fly state, it counts as airborne for SetDamageState.
 */
namespace StandartBehaviors.Strongmen.Player
{
    public class PlayerStateFlyDamage : PlayerStateBasicFly
    {
        public override void CheckStateChange()
        {
            Controller.Behavior.LinearVelocityX = InternalOptions.DamageVelocity;
			if(!IsAnimationExecuting())
            {
                if (!Controller.Behavior.IsOnGround)
                {
                    Controller.SetState<PlayerStateFlyUp>();
                    return;
                }
                Controller.SetRunState();
            }
        }
    }
}
