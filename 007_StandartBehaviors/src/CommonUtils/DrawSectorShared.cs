using Moon.Framework.Core;
using Moon.Framework.Objects.Models.Abstracts;

namespace StandartBehaviors.CommonUtils
{
    /// <summary>
    /// The sector a DrawSector mesh shows: a slice of a circle, angles in degrees counter-clockwise
    /// from the X axis.
    /// </summary>
    [GenerateBooster]
    public class DrawSectorShared : BehaviorOptions
    {
        [MoonDefaultValue("100")]
        public float Radius { get; set; }

        public float StartAngle { get; set; }

        [MoonDefaultValue("360")]
        public float Angle { get; set; }

        /// <summary>
        /// Triangles of a full circle; a sector gets its share of them.
        /// </summary>
        [MoonDefaultValue("36")]
        public int Segments { get; set; }
    }
}
