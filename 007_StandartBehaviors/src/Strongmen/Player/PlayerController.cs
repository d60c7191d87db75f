/*
 * Builds and drives the player's animation state machine. The constructor registers the level's
 * sound sources with the sound controller and creates one state for each movement, attack, damage
 * and defeat case, each with its animation name. One-shot states also get a non-looping FX sound.
 * It then starts in the run state. Each state decides its own transitions every frame and calls
 * back into SetRunState, SetAttackState and SetDamageState, which hold the choices several states
 * share: which of the two ground attacks comes next, and whether a hit counts as airborne or
 * grounded.
 */
using Moon.Framework.Objects.Behaviors.States;
using Moon.Framework.Platform;

namespace StandartBehaviors.Strongmen.Player
{
    public class PlayerController : AnimationStateController<PlayerArcadeBehavior>
    {
        #region Implementation
        public float Time;

        public PlayerController(PlayerArcadeBehavior behavior) : base(behavior)
        {
            // Ten sources are registered here: the first six as Music and the last four (landing
            // and step, plain and platform) as FX. Attack, damage and defeat sounds are attached
            // to their states below instead.
            SoundController.AddSound(SoundSourceFactory.CreateSoundSource(Behavior.InternalOptions.SoundSourceStartLevel, SoundType.Music));
            SoundController.AddSound(SoundSourceFactory.CreateSoundSource(Behavior.InternalOptions.SoundSourceFinishLevel, SoundType.Music));
            SoundController.AddSound(SoundSourceFactory.CreateSoundSource(Behavior.InternalOptions.SoundSourcePickup, SoundType.Music));
            SoundController.AddSound(SoundSourceFactory.CreateSoundSource(Behavior.InternalOptions.SoundSourceAfterHit, SoundType.Music));
            SoundController.AddSound(SoundSourceFactory.CreateSoundSource(Behavior.InternalOptions.SoundSourceThreat, SoundType.Music));
            SoundController.AddSound(SoundSourceFactory.CreateSoundSource(Behavior.InternalOptions.SoundSourceJump, SoundType.Music));
            SoundController.AddSound(SoundSourceFactory.CreateSoundSource(Behavior.InternalOptions.SoundSourceLanding, SoundType.FX));
            SoundController.AddSound(SoundSourceFactory.CreateSoundSource(Behavior.InternalOptions.SoundSourceStep, SoundType.FX));
            SoundController.AddSound(SoundSourceFactory.CreateSoundSource(Behavior.InternalOptions.SoundSourceLandingPlatform, SoundType.FX));
            SoundController.AddSound(SoundSourceFactory.CreateSoundSource(Behavior.InternalOptions.SoundSourceStepPlatform, SoundType.FX));

            // Movement states set only their animation name. The one-shot states further down also
            // turn off AnimationCircled and attach a non-looping FX sound.
            var flydown = new PlayerStateFlyDown {AnimationName = behavior.SkeletonOptions.AnimationNameFlyDown };
            AddState(flydown);
            var flyup = new PlayerStateFlyUp { AnimationName = behavior.SkeletonOptions.AnimationNameFlyUp };
            AddState(flyup);
            var idle = new PlayerStateIdle { AnimationName = behavior.SkeletonOptions.AnimationNameIdle };
            AddState(idle);
            var run = new PlayerStateRun { AnimationName = behavior.SkeletonOptions.AnimationNameRun };
            AddState(run);
            // The walk state is added only when a walk animation name is configured. With null, no
            // PlayerStateWalk exists, so entering it depends on that option being set.
            if(behavior.SkeletonOptions.AnimationNameWalk!=null)
            {
                var walk = new PlayerStateWalk { AnimationName = behavior.SkeletonOptions.AnimationNameWalk };
                AddState(walk);
            }
            // Obstacle running takes all its logic from PlayerStateRun but plays the idle
            // animation name.
            var runObstacle = new PlayerStateRunObstacle { AnimationName = behavior.SkeletonOptions.AnimationNameIdle };
            AddState(runObstacle);

            // Attack, damage and defeat states play once (AnimationCircled false). Their
            // CheckStateChange relies on this, using IsAnimationExecuting to detect the end and
            // leave the state.
            var attack = new PlayerStateAttack
            {
                AnimationName = behavior.SkeletonOptions.AnimationNameAttackAlternative,
                AnimationCircled = false,
                Sound = SoundSourceFactory.CreateSoundSource(Behavior.InternalOptions.SoundSourceAttack),
                SoundLooped = false,
                SoundType = SoundType.FX
            };
            AddState(attack);
            var attackAlternative = new PlayerStateAttackAlternative
            {
                AnimationName = behavior.SkeletonOptions.AnimationNameAttack,
                AnimationCircled = false,
                Sound = SoundSourceFactory.CreateSoundSource(Behavior.InternalOptions.SoundSourceAttack),
                SoundLooped = false,
                SoundType = SoundType.FX
            };
            AddState(attackAlternative);
            var flyAttack = new PlayerStateFlyAttack
            {
                AnimationName = behavior.SkeletonOptions.AnimationNameAttackFly,
                AnimationCircled = false,
                Sound = SoundSourceFactory.CreateSoundSource(Behavior.InternalOptions.SoundSourceAttack),
                SoundLooped = false,
                SoundType = SoundType.FX
            };
            AddState(flyAttack);
            var damage = new PlayerStateDamage
            {
                AnimationName = behavior.SkeletonOptions.AnimationNameDamage,
                AnimationCircled = false,
                Sound = SoundSourceFactory.CreateSoundSource(Behavior.InternalOptions.SoundSourceDamage),
                SoundLooped = false,
                SoundType = SoundType.FX
            };
            AddState(damage);
            var defeat = new PlayerStateDefeat
            {
                AnimationName = behavior.SkeletonOptions.AnimationNameDefeat,
                AnimationCircled = false,
                Sound = SoundSourceFactory.CreateSoundSource(Behavior.InternalOptions.SoundSourceDefeat),
                SoundLooped = false,
                SoundType = SoundType.FX
            };
            AddState(defeat);
            var flyDamage = new PlayerStateFlyDamage
            {
                AnimationName = behavior.SkeletonOptions.AnimationNameFlyDamage,
                AnimationCircled = false,
                Sound = SoundSourceFactory.CreateSoundSource(Behavior.InternalOptions.SoundSourceDamage),
                SoundLooped = false,
                SoundType = SoundType.FX
            };
            AddState(flyDamage);
            var flyAttackAlternative = new PlayerStateFlyAttackAltarnative
            {
                AnimationName = behavior.SkeletonOptions.AnimationNameFlyAttackAltarnative,
                AnimationCircled = false,
                Sound = SoundSourceFactory.CreateSoundSource(Behavior.InternalOptions.SoundSourceAttack),
                SoundLooped = false,
                SoundType = SoundType.FX
            };
            AddState(flyAttackAlternative);
            // Run is the initial state. This call comes after every AddState, so the run state is
            // already registered when it is entered.
            SetRunState();
        }

        public void SetRunState()
        {
            SetState<PlayerStateRun>();
        }

        /// <summary>
        /// Index of the next ground attack, kept at 0 or 1 by SetAttackState.
        /// </summary>
        private int _attackIndex;
        /// <summary>
        /// Picks the attack for the current index and then advances it. From 0 the calls go Attack,
        /// Alternative, Attack, and so on, because 1 + 1 = 2 and 2 % 2 = 0.
        /// </summary>
        public void SetAttackState()
        {
            switch (_attackIndex)
            {
                case 0:
                    SetState<PlayerStateAttack>();
                    break;
                case 1:
                    SetState<PlayerStateAttackAlternative>();
                    break;
            }
            _attackIndex++;
            _attackIndex %= 2;
        }

	    public void SetDamageState()
	    {
		    // A hit counts as airborne only if the current state is a fly state and the player is
		    // either still rising (vertical velocity >= 0) or at least LandingDamageDistance above
		    // ground. Example with a threshold of 1: falling at -3 at distance 0.4 picks ground
		    // damage because 0.4 is below the threshold, while the same fall at distance 2 picks
		    // fly damage.
		    if (CurrentState is PlayerStateBasicFly && (
			    Behavior.LinearVelocityY >= 0f || Behavior.DistanceToGround >= Behavior.InternalOptions.LandingDamageDistance))
		    {
			    SetState<PlayerStateFlyDamage>();
		    }
		    else
		    {
			    SetState<PlayerStateDamage>();
		    }
	    }
        #endregion
    }
}
