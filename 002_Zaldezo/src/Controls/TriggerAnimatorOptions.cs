using Moon.Framework.Core;
using Moon.Framework.Objects.Behaviors;

namespace Zaldezo.Controls
{
	/// <summary>
	/// The animations of a trigger's states: off, on, and counting down after a button's release.
	/// </summary>
	[GenerateBooster]
	public class TriggerAnimatorOptions : BasicNativeDataModel
	{
		[MoonTypeConverter("AnimationName")]
		public string DisabledIdle { get; set; }

		[MoonTypeConverter("AnimationName")]
		public string EnabledIdle { get; set; }

		[MoonTypeConverter("AnimationName")]
		public string TimerIdle { get; set; }
	}
}
