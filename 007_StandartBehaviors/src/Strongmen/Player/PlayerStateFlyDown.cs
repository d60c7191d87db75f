/*
 * Falling state: touching ground processes the landing and switches to run, and a left tap with
 * attacks allowed starts an air attack.
 */
namespace StandartBehaviors.Strongmen.Player
{
    public class PlayerStateFlyDown : PlayerStateBasicFly
    {
        public override void CheckStateChange()
        {
            if (HandleDamage(true))
            {
                return;
            }
            if (Controller.Behavior.IsOnGround)
            {
                // Landing is processed in this state, so ProcessLanding runs when a fall ends
                // here, not when FlyUp touches ground.
                Controller.Behavior.ProcessLanding();
                Controller.SetRunState();
                return;
            }
			if (Controller.Behavior.LeftTap&&Controller.Behavior.InternalOptions.AllowAttack)
            {
                Controller.SetState<PlayerStateFlyAttack>();
            }
        }
    }
}
