using Moon.Framework.Core;
using Moon.Framework.Engine.StaticSerialization;
using Moon.Framework.Objects.Behaviors;
using Moon.Framework.Objects.Models.Abstracts;
using Moon.Framework.Objects.Models.Entities;
using Moon.Framework.Objects.Models.Events;

namespace StandartBehaviors.SystemBehaviors
{
    /// <summary>
    /// The story a NarrativeBox tells, one line of the text at a time.
    /// </summary>
    [GenerateBooster]
    public class NarrativeBoxShared : BasicPrefabBehaviorOptions<NarrativeBoxInternal>
    {
        public string Narrative { get; set; }
    }

    [GenerateBooster]
    public class NarrativeBoxInternal : PrefabInternalOptions
    {
        [MoonTypeEditor("CustomVisualObject")]
        [MoonTypeConverter("CustomObject")]
        public TextItem Text { get; set; }

        /// <summary>
        /// Raised when the last line has been tapped away.
        /// </summary>
        [MoonUrl]
        public Event Finished { get; set; }
    }
}
