/*
 * Declares an options type that adds nothing to BehaviorOptions except the GenerateBooster
 * attribute.
 */
namespace TorneVio
{
    using Moon.Framework.Core;
    using Moon.Framework.Objects.Models.Abstracts;

    [GenerateBooster]
    public class FlyShared : BehaviorOptions
    {
        public FlyShared()
            : base()
        {
        }
    }
}
