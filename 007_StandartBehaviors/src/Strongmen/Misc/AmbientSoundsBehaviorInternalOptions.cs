namespace StandartBehaviors.Strongmen.Misc
{
    using Moon.Framework.Core;
    using Moon.Framework.Objects.Models.Abstracts;

    /// <summary>
    /// The ambient sounds have no settings of their own: each dummy carries its periods.
    /// </summary>
    [GenerateBooster]
    public class AmbientSoundsBehaviorInternalOptions : PrefabInternalOptions
    {
    }
}
