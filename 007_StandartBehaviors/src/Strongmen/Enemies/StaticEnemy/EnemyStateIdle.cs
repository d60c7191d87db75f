/*
 * Idle state of the static enemy: nothing happens while the player is dead, and once the ranged
 * sensor is active it chooses between firing, going straight to ready, or the prepare animation.
 */
using Moon.Framework.Core;
using Moon.Framework.Objects.Behaviors.States;
using StandartBehaviors;
using StandartBehaviors.Strongmen.Enemies.StaticEnemyWithGun;

namespace StandartBehaviors.Strongmen.Enemies.StaticEnemy
{
    public class EnemyStateIdle : EnemyState
    {
        #region Methods

        public override void CheckStateChange()
        {
            if (Controller.Behavior.IsPlayerDead)
                return;
            
            if (Controller.Behavior.IsRangedSensorActive)
            {
                // Firing is chosen only when a knife is set and fire is allowed; otherwise
                // IgnoreTransitions decides whether the prepare state is skipped.
                if (Controller.Behavior.Knife != null && Controller.Behavior.AllowFire)
                    Controller.SetState<EnemyStateFire>();
                else if (Controller.Behavior.Options.InternalOptions.IgnoreTransitions)
                    Controller.SetState<EnemyStateReadyForBattle>();
                else
                    Controller.SetState<EnemyStatePrepareForBattle>();
            }
        }


        #endregion
    }
}
