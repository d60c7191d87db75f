/*
 * Holds the animation names of a trigger's animator. The editor preview starts the activated-idle
 * or the idle one, depending on whether the activation object is enabled.
 */
using Moon.Framework.Core;
using Moon.Framework.Objects.Behaviors;

namespace StandartBehaviors.Strongmen.Misc
{
	[GenerateBooster]
	public class TriggerAnimatorOptions : BasicNativeDataModel
	{
		[MoonTypeConverter("AnimationName")]
		public string AnimationNameActivatedIdle { get; set; }

		[MoonTypeConverter("AnimationName")]
		public string AnimationNameIdle { get; set; }

		[MoonTypeConverter("AnimationName")]
		public string AnimationNameActivated { get; set; }
	}
}
