/*
 * State controller for the Roma behavior. The constructor registers three sound effects built from
 * the internal options (jump, landing and platform landing) with the sound controller. It then
 * adds run, fly-up, fly-down and idle states, each playing the animation named in RomaOptions,
 * which must already be set on the behavior.
 */
using Moon.Framework.Objects.Behaviors.States;

namespace StandartBehaviors.Strongmen.Npc.Roma
{
    public class RomaController : AnimationStateController<RomaBehavior>
    {
        public RomaController(RomaBehavior behavior)
            : base(behavior)
        {
            SoundController.AddSound(
                SoundSourceFactory.CreateSoundSource(behavior.Options.InternalOptions.SoundSourceJump),
                SoundType.Sound);
            SoundController.AddSound(
                SoundSourceFactory.CreateSoundSource(behavior.Options.InternalOptions.SoundSourceLanding),
                SoundType.Sound);
            SoundController.AddSound(
                SoundSourceFactory.CreateSoundSource(behavior.Options.InternalOptions.SoundSourceLandingPlatform),
                SoundType.Sound);
            // Unlike the fish and rat states, these states do not set AnimationCircled.
            AddState<RomaStateRun>(new RomaStateRun { AnimationName = Behavior.RomaOptions.AnimationNameRun });
            AddState<RomaStateFlyUp>(new RomaStateFlyUp { AnimationName = Behavior.RomaOptions.AnimationNameFlyUp });
            AddState<RomaStateFlyDown>(new RomaStateFlyDown { AnimationName = Behavior.RomaOptions.AnimationNameFlyDown });
            AddState<RomaStateIdle>(new RomaStateIdle { AnimationName = Behavior.RomaOptions.AnimationNameIdle });
        }
    }
}
