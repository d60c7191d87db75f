using Moon.Framework.Core;
using Moon.Framework.Engine.StaticSerialization;
using Moon.Framework.Objects.Models.Abstracts;
using Moon.Framework.Objects.Models.Events;

namespace StandartBehaviors.CommonUtils
{
    /// <summary>
    /// Options of DisplayTimer (the type keeps the registrator's spelling).
    /// </summary>
    [GenerateBooster]
    public class DisplatTimerShared : BehaviorOptions
    {
        /// <summary>
        /// Seconds counted down from.
        /// </summary>
        [MoonDefaultValue("60")]
        public float Time { get; set; }

        /// <summary>
        /// A TimeSpan custom format; literal ':' and '.' are escaped.
        /// </summary>
        [MoonDefaultValue(@"mm\:ss")]
        public string Format { get; set; }

        /// <summary>
        /// Raised once when the time is up.
        /// </summary>
        [MoonUrl]
        public Event Finished { get; set; }
    }
}
