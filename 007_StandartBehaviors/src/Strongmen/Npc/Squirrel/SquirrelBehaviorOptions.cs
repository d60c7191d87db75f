/*
 * Editor settings for the squirrel: a path spline, an animator carrying SquirrelOptions native
 * data, a sound source and a velocity. SquirrelOptions holds the name of the looping run animation
 * used by the controller's only state.
 */
using Moon.Framework.Core;
using Moon.Framework.Objects.Behaviors;
using Moon.Framework.Objects.Models.Abstracts;
using Moon.Framework.Objects.Models.Entities;

namespace StandartBehaviors.Strongmen.Npc.Squirrel
{
    [GenerateBooster]
    public class SquirrelBehaviorSharedOptions : BasicPrefabBehaviorOptions<SquirrelBehaviorInternalOptions>
	{
        [MoonTypeConverter("CustomObject")]
        [MoonTypeEditor("CustomVisualObject")]
        public Spline Path { get; set; }
	}

    [GenerateBooster]
    public class SquirrelBehaviorInternalOptions : PrefabInternalOptions
	{
        [MoonNativeData(typeof (SquirrelOptions))]
        [MoonTypeEditor("CustomVisualObject")]
        public VisualObject Animator { get; set; }
        [MoonTypeConverter("CustomObject")]
        [MoonTypeEditor("CustomVisualObject")]
        public Dummy SoundSource { get; set; }
        public float Velocity { get; set; }
	}

    [GenerateBooster]
    public class SquirrelOptions : BasicNativeDataModel
    {
        [MoonTypeConverter("AnimationName")]
        public string AnimationRunName { get; set; }
    }
}
