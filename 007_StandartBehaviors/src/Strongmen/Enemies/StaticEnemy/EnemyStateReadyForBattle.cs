/*
 * Ready-for-battle state of the static enemy: while the ranged sensor stays active it attacks in
 * melee range, with attacks spaced by a timer, and otherwise fires when allowed; when the sensor
 * drops it returns to idle, either directly or through the transition state.
 */
using Moon.Framework.Core;
using Moon.Framework.Objects.Adapters;
using Moon.Framework.Objects.Behaviors.States;

namespace StandartBehaviors.Strongmen.Enemies.StaticEnemy
{
    public class EnemyStateReadyForBattle : EnemyState
    {
        #region Methods

        public float _time = 0.6f;
        public const float TimeOut = 0.5f;

        public override void StateActivated()
        {
            base.StateActivated();
            // With IgnoreTransitions the prepare state is skipped, so its voice and the get-ready
            // sound are played here instead.
            if (Controller.Behavior.Options.InternalOptions.IgnoreTransitions)
            {
                Controller.SoundController.PlaySound(Controller.Behavior.Options.InternalOptions.SoundSourceGetReadytoBattle, false);
                Controller.SoundController.PlayVoice(Controller.Behavior.Options.InternalOptions.SoundSourceGetReadytoBattle1);
            };
        }

        public override void CheckStateChange()
        {
            if (Controller.Behavior.IsPlayerDead)
                return;

            if (!Controller.Behavior.IsRangedSensorActive)
            {
                if (Controller.Behavior.Options.InternalOptions.IgnoreTransitions)
                    Controller.SetState<EnemyStateIdle>();
                else
                Controller.SetState<EnemyStateTransitionToIdle>();
                return;
            }
            if (Controller.Behavior.IsMeleeSensorActive)
            {
                // The check is strict and _time is not reset in StateActivated; starting at 0.6,
                // above TimeOut 0.5, the first melee contact attacks at once, then _time restarts
                // at 0 and must accumulate past 0.5 of update time.
                if (_time > TimeOut)
                {
                    Controller.SetState<EnemyStateAttack>();
                    _time = 0;
                }
                else
                    _time += Controller.Behavior.Scene.LastUpdateTime;
            }
            else
            {
                if (Controller.Behavior.Knife != null && Controller.Behavior.AllowFire)
                    Controller.SetState<EnemyStateFire>();
            }
        }

        #endregion
    }
}
