using Moon.Framework.Core;
using Moon.Framework.Objects.Models.Abstracts;
using Moon.Framework.Objects.Models.Entities;
using Moon.Framework.Objects.Models.Events;

namespace Zaldezo.Gui
{
	[GenerateBooster]
	public class CatInternalOptions : PrefabInternalOptions, IAnimatorOptions
	{
		[MoonNativeData(typeof (CatAnimatorOptions))]
		[MoonTypeEditor("CustomVisualObject")]
		[MoonTypeConverter("CustomObject")]
		public VisualObject Animator { get; set; }

		[MoonTypeEditor("CustomVisualObject")]
		[MoonTypeConverter("CustomObject")]
		public TextItem Text { get; set; }

		[MoonTypeEditor("CustomVisualObject")]
		[MoonTypeConverter("CustomObject")]
		public Dummy SoundShow { get; set; }

		[MoonTypeEditor("CustomVisualObject")]
		[MoonTypeConverter("CustomObject")]
		public Dummy SoundHide { get; set; }

		[MoonTypeEditor("CustomVisualObject")]
		[MoonTypeConverter("CustomObject")]
		public Dummy SoundText { get; set; }

		/// <summary>
		/// How far below its place the cat hides.
		/// </summary>
		public float DisappearDistance { get; set; }

		/// <summary>
		/// Seconds of the slide in.
		/// </summary>
		public float AppearDuration { get; set; }

		/// <summary>
		/// Seconds of the slide out.
		/// </summary>
		public float DisappearDuration { get; set; }

		/// <summary>
		/// Characters typed a second.
		/// </summary>
		public float WriteVelocity { get; set; }

		public Event OnShow { get; set; }

		public Event OnHide { get; set; }
	}
}
