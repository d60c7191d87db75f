/*
 * Get-ready state: on entry it plays the SoundSourceGetReady1 voice that the controller
 * registered, then moves to ready once its animation stops executing.
 */
using StandartBehaviors;

namespace StandartBehaviors.Strongmen.Enemies.StaticEnemyWithGun
{
    public class StaticEnemyWithGunStateGetReady : StaticEnemyWithGunState
    {
        #region Methods

        public override void StateActivated()
        {
            base.StateActivated();
            Controller.SoundController.PlayVoice(Behavior.Options.InternalOptions.SoundSourceGetReady1);
        }

        public override void CheckStateChange()
        {
            if (!IsAnimationExecuting())
                Controller.SetState<StaticEnemyWithGunStateReady>();
        }
    
        #endregion
    }
}
