/*
 * Builds the animation state machine for ThornsBehavior. The constructor registers the damage
 * sound and four states: two looping idle poses and two one-shot transitions that each carry their
 * own sound.
 */
using StandartBehaviors.Strongmen.Enemies;
using Moon.Framework.Objects.Behaviors.States;
using Moon.Framework.Objects.Models.Components.Animations;

namespace StandartBehaviors.Strongmen.Elements.Traps
{
    public class ThornsController : AnimationStateController<ThornsBehavior>
    {
        /// <summary>
        /// Reads behavior.AnimatorOptions, so the behavior must cast its skeleton native data
        /// before constructing this controller.
        /// </summary>
        public ThornsController(ThornsBehavior behavior, bool forceLazy = false)
            : base(behavior, forceLazy)
        {
            // ThornsBehavior plays this sound through SoundController whenever a damage zone hits
            // the player.
            SoundController.AddSound(SoundSourceFactory.CreateSoundSource(behavior.Options.InternalOptions.SoundSourceDamage), SoundType.Repeated);

            AddState<ThornsStateTopIdle>(new ThornsStateTopIdle { AnimationCircled = true, AnimationName = behavior.AnimatorOptions.AnimationNameTopIdle });
            AddState<ThornsStateBottomIdle>(new ThornsStateBottomIdle { AnimationCircled = true, AnimationName = behavior.AnimatorOptions.AnimationNameBottomIdle });
            // Transitions play their animation once (AnimationCircled false), and their sound does
            // not loop.
            AddState<ThornsStateTopToBottom>(new ThornsStateTopToBottom
            {
                AnimationCircled = false,
                AnimationName = behavior.AnimatorOptions.AnimationNameTopToBottom,
                Sound = SoundSourceFactory.CreateSoundSource(behavior.Options.InternalOptions.SoundSourceTopToBottom),
                SoundLooped = false,
                SoundType = SoundType.Repeated
            });
            AddState<ThornsStateBottomToTop>(new ThornsStateBottomToTop
            {
                AnimationCircled = false,
                AnimationName = behavior.AnimatorOptions.AnimationNameBottomToTop,
                Sound = SoundSourceFactory.CreateSoundSource(behavior.Options.InternalOptions.SoundSourceBottomToTop),
                SoundLooped = false,
                SoundType = SoundType.Repeated
            });
        }
    }

    /// <summary>
    /// Common base for the thorns states, tying them to ThornsController.
    /// </summary>
    public class ThornsState : AnimationState<ThornsController>
    {
    }

    public class ThornsStateTopIdle : ThornsState { }

    public class ThornsStateBottomIdle : ThornsState { }
}
