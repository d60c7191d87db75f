/*
 * Native data model holding two plain float properties, PeriodMin and PeriodMax, with no logic of
 * its own.
 */
namespace StandartBehaviors.Strongmen.Misc
{
    using Moon.Framework.Core;
    using Moon.Framework.Objects.Behaviors;

    [GenerateBooster]
    public class NativeDataModelAmbientSound : BasicNativeDataModel
    {
        public float PeriodMin { get; set; }

        public float PeriodMax { get; set; }
    }
}
