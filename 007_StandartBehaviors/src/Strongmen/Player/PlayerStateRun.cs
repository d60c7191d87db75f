/*
 * Ground running. Each frame it holds RunVelocity, scales its animation by the behavior's
 * RunAnimationScale and switches to FlyUp or FlyDown when the player leaves the ground. On a left
 * tap with attacks allowed, it asks the controller for the next alternating attack.
 */
namespace StandartBehaviors.Strongmen.Player
{
    public class PlayerStateRun : PlayerState
    {
        public override void StateActivated()
        {
            base.StateActivated();
        }

        public override void Update()
        {
            base.Update();
        }
        public override void CheckStateChange()
        {
            if (HandleDamage(false))
            {
                return;
            }
            HandleSpeed(false);

            SetAnimationScale(Controller.Behavior.RunAnimationScale);
            if (!Controller.Behavior.IsOnGround)
            {
                // Only strictly positive vertical velocity counts as rising, and zero or negative
                // goes to FlyDown.
                if (Controller.Behavior.LinearVelocityY > 0f)
                {
                    Controller.SetState<PlayerStateFlyUp>();
                    return;
                }
                Controller.SetState<PlayerStateFlyDown>();
                return;
            }
            Controller.Behavior.LinearVelocityX = InternalOptions.RunVelocity;
            if (Controller.Behavior.LeftTap && InternalOptions.AllowAttack)
            {
	            Controller.SetAttackState();
                return;
            }
        }

	    /// <summary>
	    /// Scales the animation under this state's own name, so each subclass scales its own
	    /// animation.
	    /// </summary>
	    void SetAnimationScale(float value)
	    {
			Controller.AnimationController.SetAnimationScale(AnimationName, value);
		}
    }
}
