/*
 * Drives a static enemy's animation-driven state machine. EnemyController registers one instance
 * of each state, taking animation names from the skeleton options and sounds from the behavior's
 * internal options; the owning behavior then selects states by type and calls Update each frame.
 * After each update, every EnemyState calls CheckStateChange, where states raise events, launch
 * ammo or switch state. The attack state emits a growing circular hit area during the middle of
 * its animation. The fire state releases the knife once a "fire" animation event has arrived. The
 * defeat state sinks and fades the skeleton and never leaves.
 */
using Moon.Framework;
using Moon.Framework.Core;
using Moon.Framework.Mathematics;
using Moon.Framework.Objects.Behaviors.States;
using Moon.Framework.Objects.Models;
using Moon.Framework.Objects.Models.Entities;

namespace StandartBehaviors.Strongmen.Enemies.StaticEnemy
{
    /// <summary>
    /// Base for this enemy's states; it gives each state short access to the behavior's skeleton
    /// and its skeleton options.
    /// </summary>
    public abstract class EnemyState : AnimationState<EnemyController>
    {
        public Skeleton Sender => Controller.Behavior.EnemySkeleton;

        public StaticEnemySkeletonOptions SkeletonOptions => Controller.Behavior.SkeletonOptions;

        /// <summary>
        /// Runs after the base update, so the checks in CheckStateChange see this frame's animation
        /// time.
        /// </summary>
        public override void AfterUpdate()
        {
            CheckStateChange();
        }

        public abstract void CheckStateChange();
    }

    /// <summary>
    /// Melee state that raises a circular attack event on each check while the animation time lies
    /// strictly between 0.3 and 0.6.
    /// </summary>
    public class EnemyStateAttack : EnemyState
    {
        /// <summary>
        /// One event object is reused: every check overwrites its fields before raising it again.
        /// </summary>
        public EventDataEnemyCirlceAttack EventDataEnemyAttack = new EventDataEnemyCirlceAttack(string.Empty);

        public override void CheckStateChange()
        {
            if (AnimationTime() > 0.3f && AnimationTime() < 0.6f)
            {
                EventDataEnemyAttack.DamageSourceName = Controller.Behavior.Sender.Name;

                EventDataEnemyAttack.Center = Sender.AbsolutePosition;

                // The radius grows with animation time: with AttackRadius 200 and time 0.45 it is
                // 200 * 0.45 / 0.6 = 150, so it runs from half the radius to just under the full
                // one.
                EventDataEnemyAttack.Radius = Controller.Behavior.Options.InternalOptions.AttackRadius * AnimationTime() / 0.6f;

                Sender.Scene.BehaviorEventsManager.RiseEvent(EventDataEnemyAttack);
            }

            // Leaves for ready-for-battle when the animation ends, or earlier as soon as the melee
            // sensor reports the player gone.
            if (!IsAnimationExecuting())
            {
                Controller.SetState<EnemyStateReadyForBattle>();
            }
            else
            {
                if (!Controller.Behavior.IsMeleeSensorActive)
                {
                    Controller.SetState<EnemyStateReadyForBattle>();
                }
            }  
        }
    }

    /// <summary>
    /// Builds and registers the complete state set once, at construction, so later SetState calls
    /// by type can find them.
    /// </summary>
    public class EnemyController : AnimationStateController<StaticEnemyBehavior>
    {
        public EnemyController(StaticEnemyBehavior behavior)
            : base(behavior, true)
        {
            // Preloads the sound that the fire state later plays through PlayVoice.
            SoundController.AddSound(SoundSourceFactory.CreateSoundSource(
                behavior.Options.InternalOptions.SoundSourceGetReadytoBattle1));

            // Idle loops because it does not set AnimationCircled to false; the one-shot states
            // below do.
            var stateIdle = new EnemyStateIdle()
            {
                AnimationName = behavior.SkeletonOptions.AnimationNameIdle
            };

            //Main state

            this.AddState(stateIdle);

            var stateReadyForBattle = new EnemyStateReadyForBattle()
            {
                AnimationName = behavior.SkeletonOptions.AnimationReadyForBattle
            };

            this.AddState(stateReadyForBattle);

            var stateTransitionToIdle = new EnemyStateTransitionToIdle()
            {
                AnimationName = behavior.SkeletonOptions.AnimationTransitionToIdle,
                AnimationCircled = false
            };

            this.AddState(stateTransitionToIdle);

            var statePrepareForBattle = new EnemyStatePrepareForBattle()
            {
                AnimationName =  behavior.SkeletonOptions.AnimationPrepareForBattle,
                AnimationCircled = false,
                Sound = SoundSourceFactory.CreateSoundSource(
                    behavior.Options.InternalOptions.SoundSourceGetReadytoBattle),
                SoundType = SoundType.VoiceLooped,
                SoundLooped = false
            };

            this.AddState(statePrepareForBattle);

            //Atack state

            var stateFire = new EnemyStateFire()
            {
                AnimationName = behavior.SkeletonOptions.AnimationFire,
                AnimationCircled = false,
                Sound = SoundSourceFactory.CreateSoundSource(
                    behavior.Options.InternalOptions.SoundSourceFire),
                SoundType = SoundType.VoiceLooped,
                SoundLooped = false
            };

            this.AddState(stateFire);

            var stateAttack = new EnemyStateAttack()
            {
                AnimationName = behavior.SkeletonOptions.AnimationNameAttack,
                AnimationCircled = false,
                Sound = SoundSourceFactory.CreateSoundSource(
                    behavior.Options.InternalOptions.SoundSourceAttack),
                SoundType = SoundType.VoiceLooped,
                SoundLooped = false
            };

            this.AddState(stateAttack);

            //Defeat state

            var stateDefeat = new EnemyStateDefeat()
            {
                AnimationName = behavior.SkeletonOptions.AnimationNameDefeat,
                AnimationCircled = false,
                Sound = SoundSourceFactory.CreateSoundSource(
                    behavior.Options.InternalOptions.SoundSourceDefeat),
                SoundType = SoundType.VoiceLooped,
                SoundLooped = false
            };

            this.AddState(stateDefeat);
        }
    }


    /// <summary>
    /// Terminal state: its CheckStateChange is empty, so nothing in it switches away.
    /// </summary>
    public class EnemyStateDefeat: EnemyState
    {
        public override void CheckStateChange()
        {
            
        }

        /// <summary>
        /// Drops the skeleton by DefeatZOffset and resets its metadata before the base activation,
        /// then fades the skeleton over this state's animation duration.
        /// </summary>
        public override void StateActivated()
        {
            var skeleton = Controller.Behavior.Options.InternalOptions.Skeleton;
            skeleton.PositionZ -= Controller.Behavior.Options.InternalOptions.DefeatZOffset;
            Controller.Behavior.Options.InternalOptions.Skeleton.MetaData = new ObjectsMetaData();

            base.StateActivated();

            EnemyAnimationHelper.FadeEnemy(Controller.Behavior.Options.InternalOptions.Skeleton, AnimationDuration());
        }
    }

    /// <summary>
    /// Ranged state that throws the knife once the skeleton fires its "fire" animation event.
    /// </summary>
    public class EnemyStateFire: EnemyState
    {
        RangedAmmo _ammo;

        /// <summary>
        /// Creates a new ammo object on each activation, but only when the behavior still has a
        /// knife.
        /// </summary>
        public override void StateActivated()
        {
            base.StateActivated();

            Controller.SoundController.PlayVoice(Controller.Behavior.Options.InternalOptions.SoundSourceGetReadytoBattle1);

            if (Controller.Behavior.Knife != null)
            {
                _ammo = new RangedAmmo(Sender, Controller.Behavior.Knife, 
                    Controller.Behavior.KnifeOptions?.AnimationNameIdle,
                    Controller.Behavior.KnifeOptions?.AnimationNameBoom);
            }
        }  

        public override void CheckStateChange()
        {
            // AllowFire is set to false on the first throw and nothing here sets it back, so the
            // knife is released at most once.
            if (Controller.Behavior.AnimationEventFire && Controller.Behavior.AllowFire)
            {
                Controller.Behavior.AllowFire = false;

                // Frees the knife from the fixed joint that held it in place before it is spawned
                // as ammo.
                Controller.Behavior.KnifeJoint.Remove();

                _ammo?.Spawn(Controller.Behavior.Sender.ScaleX);
            }

            if(!IsAnimationExecuting())
            {
                Controller.SetState<EnemyStateReadyForBattle>();
            }

            // Updates the ammo every check, including after the throw, using the knife's stored
            // rotation.
            _ammo?.Update(Controller.Behavior.KnifeRotation);
        }
    }
}
