/*
 * Common base for animal states, tying them to AnimalController and adding nothing itself.
 */
namespace StandartBehaviors.Strongmen.Npc.Animal
{
    using Moon.Framework.Objects.Behaviors.States;

    public abstract class AnimalState : AnimationState<AnimalController>
    {
        
    }
}
