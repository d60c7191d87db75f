/*
 * State machine for the gun-carrying static enemy, driven by skeleton animations. The constructor
 * registers the gun-fire, attack and second get-ready sounds with the sound controller. It then
 * creates the idle, ready, attack, fire, defeat and get-ready states, giving each one its
 * animation name from the skeleton options and, for some states, their own sound. It finishes by
 * entering the idle state, so every state must be added before that call.
 */
using Moon.Framework.Objects.Behaviors.States;

namespace StandartBehaviors.Strongmen.Enemies.StaticEnemyWithGun
{
    public class StaticEnemyWithGunController : AnimationStateController<StaticEnemyWithGunBehavior>
    {
        #region Constructors

        public StaticEnemyWithGunController(StaticEnemyWithGunBehavior behavior) : base(behavior, true)
        {
            // Sounds registered here are not tied to any state; the get-ready state plays
            // SoundSourceGetReady1 through the controller's PlayVoice.
            SoundController.AddSound(SoundSourceFactory.CreateSoundSource(behavior.Options.InternalOptions.SoundSourceGunFire, SoundType.Sound));
            SoundController.AddSound(SoundSourceFactory.CreateSoundSource(behavior.Options.InternalOptions.SoundSourceAttack, SoundType.Voice));
            SoundController.AddSound(SoundSourceFactory.CreateSoundSource(behavior.Options.InternalOptions.SoundSourceGetReady1, SoundType.Voice));

            var state = new StaticEnemyWithGunStateIdle();
            state.AnimationName = behavior.SkeletonOptions.AnimationIdle;
            AddState<StaticEnemyWithGunStateIdle>(state);
            
            var stateReady = new StaticEnemyWithGunStateReady();
            stateReady.AnimationName = behavior.SkeletonOptions.AnimationReady;
            AddState<StaticEnemyWithGunStateReady>(stateReady);

            var stateAttack = new StaticEnemyWithGunStateAttack();
            stateAttack.AnimationName = behavior.SkeletonOptions.AnimationAttack;
            // The attack, fire, defeat and get-ready states set AnimationCircled to false, while
            // idle and ready keep the default; the attack and get-ready states rely on
            // IsAnimationExecuting turning false before they can leave.
            stateAttack.AnimationCircled = false;
            AddState<StaticEnemyWithGunStateAttack>(stateAttack);
            
            var stateFire = new StaticEnemyWithGunStateFire();
            stateFire.AnimationName = behavior.SkeletonOptions.AnimationFire;
            stateFire.AnimationCircled = false;
            // Fire and defeat each carry their own non-looped sound of type Sound; get-ready uses
            // a Voice sound instead.
            stateFire.Sound = SoundSourceFactory.CreateSoundSource(behavior.Options.InternalOptions.SoundSourceFire);
            stateFire.SoundType = SoundType.Sound;
            stateFire.SoundLooped = false;
            AddState<StaticEnemyWithGunStateFire>(stateFire);

            var stateDefeat = new StaticEnemyWithGunStateDefeat();
            stateDefeat.AnimationName = behavior.SkeletonOptions.AnimationDefeat;
            stateDefeat.AnimationCircled = false;
            stateDefeat.Sound = SoundSourceFactory.CreateSoundSource(behavior.Options.InternalOptions.SoundSourceDefeat);
            stateDefeat.SoundType = SoundType.Sound;
            stateDefeat.SoundLooped = false;
            AddState<StaticEnemyWithGunStateDefeat>(stateDefeat);

            var getReady = new StaticEnemyWithGunStateGetReady();
            getReady.AnimationName = behavior.SkeletonOptions.AnimationGetReady;
            getReady.AnimationCircled = false;
            getReady.Sound = SoundSourceFactory.CreateSoundSource(behavior.Options.InternalOptions.SoundSourceGetReady);
            getReady.SoundType = SoundType.Voice;
            getReady.SoundLooped = false;
            AddState<StaticEnemyWithGunStateGetReady>(getReady);

            SetState<StaticEnemyWithGunStateIdle>();
        }

        #endregion
    }

}
