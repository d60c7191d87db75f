/*
 * Air attack that raises a harm event each frame. Touching ground continues as the ground attack
 * at the same animation time, and ending mid-air returns to FlyUp.
 */
namespace StandartBehaviors.Strongmen.Player
{
    public class PlayerStateFlyAttack : PlayerStateBasicFly
    {
        public override void CheckStateChange()
        {
            if (HandleDamage(true))
            {
                return;
            }
            Harm();
			if (Controller.Behavior.IsOnGround)
            {
                Controller.SetState<PlayerStateAttack>(AnimationTime());
                return;
            }
			if (!IsAnimationExecuting())
            {
                Controller.SetState<PlayerStateFlyUp>();
            }
        }
    }
}
