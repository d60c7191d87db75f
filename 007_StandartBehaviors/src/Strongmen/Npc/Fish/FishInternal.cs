/*
 * Options shown in the editor for a fish: its animator object, whose native data is
 * FishAnimatorOptions, and its swim speed.
 */
using Moon.Framework.Core;
using Moon.Framework.Objects.Models.Abstracts;

namespace StandartBehaviors.Strongmen.Npc.Fish
{
    [GenerateBooster]
    public class FishInternal : PrefabInternalOptions
    {
        [MoonTypeEditor("CustomVisualObject")]
        [MoonTypeConverter("CustomObject")]
        [MoonNativeData(typeof(FishAnimatorOptions))]
        public VisualObject Animator { get; set; }

        /// <summary>
        /// The attribute value and the initializer both give 200.
        /// </summary>
        [MoonDefaultValue("200.0f")]
        public float Velocity { get; set; } = 200f;
    }
}
