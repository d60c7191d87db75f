/*
 * Prepare-for-battle state: on entry it plays the get-ready voice, then waits for its animation to
 * stop before switching to the ready-for-battle state.
 */
using StandartBehaviors;

namespace StandartBehaviors.Strongmen.Enemies.StaticEnemy
{
    public class EnemyStatePrepareForBattle : EnemyState
    {
        #region Methods

        public override void StateActivated()
        {
            base.StateActivated();
            Controller.SoundController.PlayVoice(Controller.Behavior.Options.InternalOptions.SoundSourceGetReadytoBattle1);
        }

        public override void CheckStateChange()
        {
            if (!IsAnimationExecuting())
                Controller.SetState<EnemyStateReadyForBattle>();
        }
    
        #endregion
    }
}
