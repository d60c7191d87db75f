/*
 * Final state: holds horizontal velocity at zero and makes no transition.
 */
namespace StandartBehaviors.Strongmen.Player
{
    public class PlayerStateDefeat : PlayerState
    {
        public override void CheckStateChange()
        {
            Controller.Behavior.LinearVelocityX = 0f;
        }
    }
}
