/*
 * Clip names for the hero's states, each edited as an animation name. ZaldezoController.SetSkin
 * puts the skin in front of every state's name, so with skin "A_" and AnimationIdle "Idle" the
 * idle state plays "A_Idle"; a null skin leaves the names unchanged.
 */
using Moon.Framework.Core;
using Moon.Framework.Objects.Behaviors;

namespace Zaldezo.Players
{
	/// <summary>
	/// The hero's clips, one per state; a skin is a prefix on every name.
	/// </summary>
	[GenerateBooster]
	public class ZaldezoAnimatorOptions : BasicNativeDataModel, IPlayerTalkAimator, IPlayerScreamAimator
	{
		[MoonTypeConverter("AnimationName")]
		public string AnimationIdle { get; set; }

		[MoonTypeConverter("AnimationName")]
		public string AnimationWalk { get; set; }

		[MoonTypeConverter("AnimationName")]
		public string AnimationRun { get; set; }

		[MoonTypeConverter("AnimationName")]
		public string AnimationLadderUp { get; set; }

		[MoonTypeConverter("AnimationName")]
		public string AnimationLadderDown { get; set; }

		[MoonTypeConverter("AnimationName")]
		public string AnimationEnableTrigger { get; set; }

		[MoonTypeConverter("AnimationName")]
		public string AnimationDisableTrigger { get; set; }

		[MoonTypeConverter("AnimationName")]
		public string AnimationVentilIdle { get; set; }

		[MoonTypeConverter("AnimationName")]
		public string AnimationVentilRotateLeft { get; set; }

		[MoonTypeConverter("AnimationName")]
		public string AnimationVentilRotateRight { get; set; }

		[MoonTypeConverter("AnimationName")]
		public string AnimationConsoleIdle { get; set; }

		[MoonTypeConverter("AnimationName")]
		public string AnimationOwlGunIdle { get; set; }

		/// <summary>
		/// SetSkin adds no state for the talk and scream names, so it applies no skin prefix to
		/// these two.
		/// </summary>
		[MoonTypeConverter("AnimationName")]
		public string AnimationNameTalk { get; set; }

		[MoonTypeConverter("AnimationName")]
		public string AnimationNameScream { get; set; }
	}
}
