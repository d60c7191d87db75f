/*
 * Editor options for CircularEntry: the number of full turns, the starting angular speed in
 * degrees per time unit, and how fast that speed grows.
 */
using Moon.Framework.Core;
using Moon.Framework.Objects.Models;
using Moon.Framework.Objects.Models.Abstracts;

namespace WorldOfQualevia.ConfectioneryScene
{
    [GenerateBooster]
    public class CircularEntryShared : BehaviorOptions
    {

        [MoonDefaultValue("1")]
        public int cycleNumber { get; }

        [MoonDefaultValue("90.0f")]
        public float anglularSpeed { get; }

        [MoonDefaultValue("2.0f")]
        public float angularAcceleration { get; }

    }
}
