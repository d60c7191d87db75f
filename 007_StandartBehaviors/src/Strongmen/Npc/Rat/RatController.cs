/*
 * State controller for the rat with one looping run state playing RatOptions.AnimationRunName, so
 * RatBehavior must set RatOptions before constructing it.
 */
using Moon.Framework.Objects.Behaviors.States;

namespace StandartBehaviors.Strongmen.Npc.Rat
{
    public class RatController : AnimationStateController<RatBehavior>
    {
        public RatController(RatBehavior behavior)
            : base(behavior,false)
        {
            AddState<RatStateRun>(new RatStateRun { AnimationName = behavior.RatOptions.AnimationRunName,AnimationCircled = true});
        }
    }
}
