using Moon.Framework.Core;
using Moon.Framework.Objects.Models.Abstracts;

namespace StandartBehaviors.SystemBehaviors
{
    /// <summary>
    /// How deep a TerrainFillBehavior fills below its line, and how the fill moves when idle.
    /// </summary>
    [GenerateBooster]
    public class TerrainFillBehaviorOptions : BehaviorOptions
    {
        [MoonDefaultValue("200")]
        public float Depth { get; set; }

        public TerrainFillIdleMode IdleMode { get; set; }

        /// <summary>
        /// Seconds of one idle cycle.
        /// </summary>
        [MoonDefaultValue("2")]
        public float IdlePeriod { get; set; }

        /// <summary>
        /// Alpha mode: the share of alpha that fades and comes back; Deformation mode: how far the
        /// fill's top edge waves, in units.
        /// </summary>
        [MoonDefaultValue("0.3")]
        public float IdleAmplitude { get; set; }
    }
}
