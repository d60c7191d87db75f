/*
 * Native data on the bird's visual object naming its eat, take-off and fly animations, each edited
 * as an animation name.
 */
using Moon.Framework.Core;
using Moon.Framework.Objects.Behaviors;

namespace StandartBehaviors.Strongmen.Npc.Bird
{
    [GenerateBooster]
    public class BirdOptions : BasicNativeDataModel
    {
        [MoonTypeConverter("AnimationName")]
        public string AnimationNameEat { get; set; }

        [MoonTypeConverter("AnimationName")]
        public string AnimationNameStartFly { get; set; }

        [MoonTypeConverter("AnimationName")]
        public string AnimationNameFly { get; set; }
    }
}
