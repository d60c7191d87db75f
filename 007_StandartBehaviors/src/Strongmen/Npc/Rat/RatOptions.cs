/*
 * Native data on the rat sprite naming the run animation that RatBehavior and RatController look
 * up.
 */
using Moon.Framework.Core;
using Moon.Framework.Objects.Behaviors;

namespace StandartBehaviors.Strongmen.Npc.Rat
{

    public class RatOptions : BasicNativeDataModel
    {
        [MoonTypeConverter("AnimationName")]
        public string AnimationRunName { get; set; }
    }
}
