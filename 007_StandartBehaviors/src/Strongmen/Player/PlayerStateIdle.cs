/*
 * Idle state with no transitions, where only the damage check runs.
 */
namespace StandartBehaviors.Strongmen.Player
{
    public class PlayerStateIdle : PlayerState
    {
        public override void CheckStateChange()
        {
            HandleDamage(false);
        }
    }
}
