/*
 * Pushes the player at DamageVelocity while the one-shot damage animation plays, then goes to
 * FlyUp if airborne or back to running if grounded.
 */
namespace StandartBehaviors.Strongmen.Player
{
    public class PlayerStateDamage : PlayerState
    {
        public override void CheckStateChange()
        {
            Controller.Behavior.LinearVelocityX = InternalOptions.DamageVelocity;
			if (!IsAnimationExecuting())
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
