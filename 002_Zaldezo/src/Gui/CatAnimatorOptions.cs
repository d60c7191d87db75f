using Moon.Framework.Core;
using Moon.Framework.Objects.Behaviors;

namespace Zaldezo.Gui
{
	/// <summary>
	/// The cat's animation names; a skin's animations are these names after the skin's prefix.
	/// </summary>
	[GenerateBooster]
	public class CatAnimatorOptions : BasicNativeDataModel
	{
		[MoonTypeConverter("AnimationName")]
		public string AnimationTalk { get; set; }

		[MoonTypeConverter("AnimationName")]
		public string AnimationIdle { get; set; }

		[MoonTypeConverter("AnimationName")]
		public string AnimationExtraIdle { get; set; }

		[MoonTypeConverter("AnimationName")]
		public string AnimationExtraTalk0 { get; set; }

		[MoonTypeConverter("AnimationName")]
		public string AnimationExtraTalk1 { get; set; }
	}
}
