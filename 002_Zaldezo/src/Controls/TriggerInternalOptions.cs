using Moon.Framework.Core;
using Moon.Framework.Objects.Models.Abstracts;
using Moon.Framework.Objects.Models.Entities;

namespace Zaldezo.Controls
{
	[GenerateBooster]
	public class TriggerInternalOptions : PrefabInternalOptions, IAnimatorOptions
	{
		[MoonNativeData(typeof (TriggerAnimatorOptions))]
		[MoonTypeEditor("CustomVisualObject")]
		[MoonTypeConverter("CustomObject")]
		public VisualObject Animator { get; set; }

		[MoonTypeEditor("CustomVisualObject")]
		[MoonTypeConverter("CustomObject")]
		public Dummy SoundEnabled { get; set; }

		[MoonTypeEditor("CustomVisualObject")]
		[MoonTypeConverter("CustomObject")]
		public Dummy SoundDisabled { get; set; }

		/// <summary>
		/// How near a player, box or owl must be to press the button, or the hero to pull the lever.
		/// </summary>
		[MoonDefaultValue("100")]
		public float ActivationRadius { get; set; }

		/// <summary>
		/// Once on, the trigger stays on. The first letter is a Cyrillic О, as its users and the
		/// saved levels write it.
		/// </summary>
		public bool ОneOff { get; set; }

		/// <summary>
		/// Shows the seconds left once a button is released.
		/// </summary>
		[MoonTypeEditor("CustomVisualObject")]
		[MoonTypeConverter("CustomObject")]
		public TextItem TimerText { get; set; }

		[MoonTypeEditor("CustomVisualObject")]
		[MoonTypeConverter("CustomObject")]
		public Dummy TimerSound { get; set; }
	}
}
