using Moon.Framework.Core;
using Moon.Framework.Objects.Models.Abstracts;
using Moon.Framework.Objects.Models.Scripting;

namespace StandartBehaviors.SystemBehaviors
{
    /// <summary>
    /// Options of a prefab that hands its control's touches to the handlers set on its behaviour;
    /// nothing is shared to synchronise.
    /// </summary>
    [GenerateBooster]
    public class PrefabInputEventsSharedOptions : PrefabBehaviorOptions<PrefabInputEventsInternalOptions>
    {
        public override void OnSynchronizeOptions(IPrefabContext context)
        {
        }
    }

    [GenerateBooster]
    public class PrefabInputEventsInternalOptions : PrefabInternalOptions
    {
        /// <summary>
        /// The prefab's item whose touches are the prefab's input.
        /// </summary>
        [MoonTypeConverter("CustomObject")]
        [MoonTypeEditor("CustomVisualObject")]
        public VisualControl Control { get; set; }
    }
}
