using Moon.Framework.Core;
using Moon.Framework.Objects.Models.Abstracts;

namespace StandartBehaviors.SystemBehaviors
{
    /// <summary>
    /// The axis a ScrollerBehavior drags its object along and the limits of its position there.
    /// </summary>
    [GenerateBooster]
    public class ScrollerOptions : BehaviorOptions
    {
        public bool Horizontal { get; set; }

        [MoonDefaultValue("-1000")]
        public float Min { get; set; }

        [MoonDefaultValue("1000")]
        public float Max { get; set; }
    }
}
