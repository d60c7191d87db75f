/*
 * Per-prefab trigger settings: the animator object, whose native data is read as
 * TriggerAnimatorOptions, a sound source for activation, and a radius that the editor draws as a
 * blue circle.
 */
using Moon.Framework.Core;
using Moon.Framework.Objects.Models.Abstracts;

namespace StandartBehaviors.Strongmen.Misc
{
	[GenerateBooster]
	public class TriggerBehaviorInternalOptions : PrefabInternalOptions
	{		
		[MoonTypeEditor("CustomVisualObject")]
		[MoonNativeData(typeof(TriggerAnimatorOptions))]
		[MoonTypeConverter("CustomObject")]
		public VisualObject Animator { get; set; }

		[MoonTypeConverter("CustomObject")]
		[MoonTypeEditor("CustomVisualObject")]
		public VisualObject SoundSourceActivated { get; set; }

		public float Radius { get; set; }
	}
}
