/*
 * Animation names of the wolf player: idle, walk, creep, jump and run, plus the talk name it gives
 * through IPlayerTalkAimator.
 */
using Moon.Framework.Core;
using Moon.Framework.Objects.Behaviors;

namespace Zaldezo.Players
{
	[GenerateBooster]
	public class WolfAnimatorOptions : BasicNativeDataModel, IPlayerTalkAimator
	{
		[MoonTypeConverter("AnimationName")]
		public string AnimationIdle { get; set; }

		[MoonTypeConverter("AnimationName")]
		public string AnimationWalk { get; set; }

		[MoonTypeConverter("AnimationName")]
		public string AnimationCreep { get; set; }

		[MoonTypeConverter("AnimationName")]
		public string AnimationJump { get; set; }

		[MoonTypeConverter("AnimationName")]
		public string AnimationRun { get; set; }

		/// <summary>
		/// Named to match IPlayerTalkAimator, which this property implements.
		/// </summary>
		[MoonTypeConverter("AnimationName")]
		public string AnimationNameTalk { get; set; }
	}
}
