/*
 * Empty native data model, marked for booster generation, that adds no members.
 */
using Moon.Framework.Core;
using Moon.Framework.Objects.Behaviors;

namespace Zaldezo.Controls
{
    [GenerateBooster]
    public class BoxAnimatorOptions : BasicNativeDataModel
    {

    }
}
