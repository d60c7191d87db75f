/*
 * Rising state, checked in a fixed order each frame. Zero or falling vertical velocity hands over
 * to FlyDown, touching ground returns to run, and a left tap with attacks allowed starts an
 * attack.
 */
namespace StandartBehaviors.Strongmen.Player
{
    public class PlayerStateFlyUp : PlayerStateBasicFly
    {
        public override void CheckStateChange()
        {
            if (HandleDamage(true))
            {
                return;
            }
            // This check comes before the ground check, so a grounded player with zero vertical
            // velocity goes through FlyDown, which then processes the landing.
            if (Controller.Behavior.LinearVelocityY <= 0f)
            {
                Controller.SetState<PlayerStateFlyDown>();
                return;
            }
            if (Controller.Behavior.IsOnGround)
            {
                Controller.SetRunState();
                return;
            }
            if (Controller.Behavior.LeftTap && Controller.Behavior.InternalOptions.AllowAttack)
            {
	            if (Controller.Behavior.LinearVelocityY < 0f && Controller.Behavior.DistanceToGround < InternalOptions.LandingDamageDistance)
	            {
		            Controller.SetAttackState();
	            }
				else
				{
		            Controller.SetState<PlayerStateFlyAttack>();
				}
            }
        }
    }
}
