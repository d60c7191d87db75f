namespace TorneVio
{
    using Moon.Framework.Objects.Models.Abstracts;
    using Moon.Framework.Objects.Models.Scripting;

    /// <summary>
    /// A carriage of the cutlet machine: it carries a sandwich ("breadComplex") under the machine.
    /// </summary>
    public class Carriage : Behavior<VisualObject, CarriageSharedOptions>
    {
        /// <summary>
        /// Set once a fly has eaten the cutlet of its sandwich.
        /// </summary>
        public bool Damaged { get; set; }
    }
}
