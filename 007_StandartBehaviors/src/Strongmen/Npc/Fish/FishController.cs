/*
 * State controller for a fish that registers an idle state and a swim state; each plays the
 * animation named in the behavior's AnimatorOptions and loops it, so the options must be set
 * before the controller is built.
 */
using Moon.Framework.Core;
using Moon.Framework.Objects.Behaviors.States;
using Moon.Framework.Objects.LowLevelInput;
using Moon.Framework.Objects.Models.Abstracts;

namespace StandartBehaviors.Strongmen.Npc.Fish
{
    public class FishController : AnimationStateController<FishBehavior>
    {
        public FishController(FishBehavior behavior)
            : base(behavior)
        {
            AddState<FishIdleState>(new FishIdleState { AnimationName = Behavior.AnimatorOptions.Idle, AnimationCircled = true });
            AddState<FishSwimState>(new FishSwimState { AnimationName = Behavior.AnimatorOptions.Swim, AnimationCircled = true });
        }
    }
}
