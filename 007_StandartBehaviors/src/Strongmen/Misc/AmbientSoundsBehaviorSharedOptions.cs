/*
 * Shared options of the ambient sounds behavior; adds nothing beyond its internal options type.
 */
namespace StandartBehaviors.Strongmen.Misc
{
    using Moon.Framework.Core;
    using Moon.Framework.Objects.Behaviors;

    [GenerateBooster]
    public class AmbientSoundsBehaviorSharedOptions : BasicPrefabBehaviorOptions<AmbientSoundsBehaviorInternalOptions>
    {
        
    }
}
