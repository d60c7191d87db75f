/*
 * Bird animation state controller with an eat state that plays once and a looping fly state. The
 * fly state plays a sound built from the internal options' SoundSource as a non-looping effect.
 */
namespace StandartBehaviors.Strongmen.Npc.Bird
{
    using Moon.Framework.Objects.Behaviors.States;

    public class BirdController : AnimationStateController<BirdBehavior>
    {

        public BirdController(BirdBehavior behavior) : base(behavior, false)
        {
            this.AddState<BirdStateEat>(new BirdStateEat() { AnimationName = behavior.BirdOptions.AnimationNameEat, AnimationCircled = false });
            this.AddState<BirdStateFly>(new BirdStateFly() { AnimationName = behavior.BirdOptions.AnimationNameFly, AnimationCircled = true, Sound = SoundSourceFactory.CreateSoundSource(this.Behavior.InternalOptions.SoundSource), SoundLooped = false, SoundType = SoundType.Effect});
        }
    }
}
