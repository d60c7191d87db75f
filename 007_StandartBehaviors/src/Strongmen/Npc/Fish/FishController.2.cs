/*
 * State machine for the fish that registers idle and swim states, each with its animation from
 * AnimatorOptions.
 */
using Moon.Framework.Objects.Behaviors.States;

namespace StandartBehaviors.Strongmen.Npc.Fish
{
    public class FishController : AnimationStateController<FishBehavior>
    {
        /// <summary>
        /// Elapsed frame time, which FishBehavior sets before every Update.
        /// </summary>
        public float Time;

        public FishController(FishBehavior behavior, bool forceLazy = false) : base(behavior, forceLazy)
        {
            AddState<FishIdle>(behavior.AnimatorOptions.Idle);
            AddState<FishSwim>(behavior.AnimatorOptions.Swim);
        }
    }
}
