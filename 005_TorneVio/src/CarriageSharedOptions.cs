namespace TorneVio
{
    using Moon.Framework.Core;
    using Moon.Framework.Objects.Models.Abstracts;

    /// <summary>
    /// The carriage has no settings.
    /// </summary>
    [GenerateBooster]
    public class CarriageSharedOptions : BehaviorOptions
    {
    }
}
