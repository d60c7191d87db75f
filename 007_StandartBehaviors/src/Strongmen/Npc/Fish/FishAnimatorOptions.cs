/*
 * Native data naming the fish's idle and swim animations, both edited as animation names.
 */
using Moon.Framework.Core;
using Moon.Framework.Objects.Behaviors;

namespace StandartBehaviors.Strongmen.Npc.Fish
{
    [GenerateBooster]
    public class FishAnimatorOptions : BasicNativeDataModel
    {
        [MoonTypeConverter("AnimationName")]
        public string Idle { get; set; }

        [MoonTypeConverter("AnimationName")]
        public string Swim { get; set; }
    }
}
