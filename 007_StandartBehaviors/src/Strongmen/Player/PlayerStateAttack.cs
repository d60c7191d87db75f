/*
 * Ground attack that keeps the player at run speed and raises a harm event every frame until its
 * one-shot animation ends, then returns to run, or to FlyUp if airborne.
 */
namespace StandartBehaviors.Strongmen.Player
{
    public class PlayerStateAttack : PlayerState
    {
        public virtual void UpdateSharedData()
        {
            if (HandleDamage(false))
            {
                return;
            }
            HandleSpeed(false);
            Harm();
        }

	    public override void StateActivated()
	    {
		    base.StateActivated();

		    // Incremented on each activation, so Harm sends a new attack index for every attack.
		    Controller.Behavior.AttackIndex ++;
	    }

	    public override void CheckStateChange()
        {
            UpdateSharedData();
            Controller.Behavior.LinearVelocityX = InternalOptions.RunVelocity;
			if (!IsAnimationExecuting())
            {
                if (!Controller.Behavior.IsOnGround)
                {
                    Controller.SetState<PlayerStateFlyUp>();
                    return;
                }
                Controller.SetRunState();
                return;
            }
            // If the player leaves the ground mid-attack, an air attack continues from the current
            // animation time. Which air attack depends on which ground attack is running.
            if (!Controller.Behavior.IsOnGround)
            {
                if (this is PlayerStateAttackAlternative)
                {
                    Controller.SetState<PlayerStateFlyAttack>(AnimationTime());
                    return;
                }
                Controller.SetState<PlayerStateFlyAttackAltarnative>(AnimationTime());
            }
        }
    }
}
