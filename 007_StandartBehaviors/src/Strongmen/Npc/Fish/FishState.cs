/*
 * Base animation state type for states driven by FishController.
 */
using Moon.Framework.Objects.Behaviors.States;

namespace StandartBehaviors.Strongmen.Npc.Fish
{
    public class FishState : AnimationState<FishController> { }
}
