/*
 * Transition-to-idle state: once its animation stops executing, the enemy switches to idle.
 */
namespace StandartBehaviors.Strongmen.Enemies.StaticEnemy
{
    public class EnemyStateTransitionToIdle : EnemyState
    {
        #region Methods

        public override void CheckStateChange()
        {
            if (!IsAnimationExecuting())     
                Controller.SetState<EnemyStateIdle>();
        }  
        #endregion
    }
}
