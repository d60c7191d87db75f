/*
 * Shared options of the animal behavior; binds it to AnimalBehaviorInternalOptions and adds no
 * members of its own.
 */
namespace StandartBehaviors.Strongmen.Npc.Animal
{
    using Moon.Framework.Core;
    using Moon.Framework.Objects.Behaviors;
    using Moon.Framework.Objects.Models.Abstracts;
    using Moon.Framework.Objects.Models.Entities;

    [GenerateBooster]
    public class AnimalBehaviorSharedOptions : BasicPrefabBehaviorOptions<AnimalBehaviorInternalOptions>
    {
        
    }
}
