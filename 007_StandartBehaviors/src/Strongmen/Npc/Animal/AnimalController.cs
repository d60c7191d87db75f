/*
 * Animation state controller for an animal with two looping states, idle and run, whose animation
 * names come from the behavior's AnimalOptions.
 */
namespace StandartBehaviors.Strongmen.Npc.Animal
{
    using Moon.Framework.Objects.Behaviors.States;
    using Moon.Framework.Objects.Models.Components.Animations;

    public class AnimalController : AnimationStateController<AnimalBehavior>
    {
        public SkeletonAnimation Run;

        public AnimalController(AnimalBehavior behavior)
            : base(behavior, false)
        {
            // Run is kept so the idle state can rewind it to frame zero; the as cast leaves it
            // null when that animation is missing or is not a SkeletonAnimation.
            this.Run = this.Behavior.FindAnimation(this.Behavior.AnimalOptions.AnimationRun) as SkeletonAnimation;

            var idleState = new AnimalStateIdle
            {
                AnimationName = behavior.AnimalOptions.AnimationIdle,
                AnimationCircled = true,
            };


            this.AddState(idleState);

            var runState = new AnimalStateRun
            {
                AnimationName = behavior.AnimalOptions.AnimationRun,
                AnimationCircled = true,
            };

            this.AddState(runState);
        }
    }
}
