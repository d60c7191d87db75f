/*
 * Editable data of the wolf prefab: animator, indicators, meshes, speeds, jump reach, fixture
 * values and sound and voice dummies, with each object property edited and converted as a custom
 * visual object. WolfSharedOptions reads JumpDistance and UpJumpDistance from it when it adds jump
 * arcs to the scene graph.
 */
using Moon.Framework.Core;
using Moon.Framework.Objects.Models.Abstracts;
using Moon.Framework.Objects.Models.Entities;

namespace Zaldezo.Players
{
	[GenerateBooster]
	public class WolfInternalOptions : PrefabInternalOptions, IAnimatorOptions, IVelocityOptions, IFixtureOptions, IActivePlayerIndicator,
		IPlayerTargetIndicator, IPathMesh, ICancelDisplayer, IPlayerVoiceOptions
	{
		/// <summary>
		/// The attribute ties WolfAnimatorOptions to this object; WolfController builds its states
		/// from the clip names in that type, read through the behaviour's AnimatorOptions.
		/// </summary>
		[MoonNativeData(typeof (WolfAnimatorOptions))]
		[MoonTypeEditor("CustomVisualObject")]
		[MoonTypeConverter("CustomObject")]
		public VisualObject Animator { get; set; }

		[MoonTypeEditor("CustomVisualObject")]
		[MoonTypeConverter("CustomObject")]
		public VisualObject ActivePlayerIndicator { get; set; }

		[MoonTypeEditor("CustomVisualObject")]
		[MoonTypeConverter("CustomObject")]
		public VisualObject PlayerTargetIndicator { get; set; }

		[MoonTypeEditor("CustomVisualObject")]
		[MoonTypeConverter("CustomObject")]
		public VisualObject CancelDisplayer { get; set; }

		[MoonTypeEditor("CustomVisualObject")]
		[MoonTypeConverter("CustomObject")]
		public Mesh2D PathMesh { get; set; }

		/// <summary>
		/// The markers on the nodes the wolf can jump to, and the dotted arcs to them.
		/// </summary>
		[MoonTypeEditor("CustomVisualObject")]
		[MoonTypeConverter("CustomObject")]
		public Mesh2D JumpTargetMesh { get; set; }

		[MoonTypeEditor("CustomVisualObject")]
		[MoonTypeConverter("CustomObject")]
		public Mesh2D JumpPathMesh { get; set; }

		public float WalkVelocity { get; set; }

		public float RunVelocity { get; set; }

		public float MinVelocity { get; set; }

		/// <summary>
		/// Horizontal reach of a jump: WolfSharedOptions joins two free walk ends only when the
		/// second lies more than zero and at most this far to the right of the first. With 100,
		/// ends 80 apart get a jump arc and ends 120 apart don't; an end to the left is skipped, so
		/// every added arc runs from left to right.
		/// </summary>
		public float JumpDistance { get; set; }

		/// <summary>
		/// Vertical reach, checked against the absolute height difference, so jumps up and down
		/// share it; with 40, an end 30 above or below qualifies and one 50 above doesn't.
		/// </summary>
		public float UpJumpDistance { get; set; }

		/// <summary>
		/// How high above the way the path's dots are drawn.
		/// </summary>
		public float PathHeight { get; set; }

		public float FixtureOffsetX { get; set; }

		public float FixtureOffsetY { get; set; }

		public float FixtureRadius { get; set; }

		[MoonTypeEditor("CustomVisualObject")]
		[MoonTypeConverter("CustomObject")]
		public Dummy SoundJump { get; set; }

		[MoonTypeEditor("CustomVisualObject")]
		[MoonTypeConverter("CustomObject")]
		public Dummy SoundLand { get; set; }

		[MoonTypeEditor("CustomVisualObject")]
		[MoonTypeConverter("CustomObject")]
		public Dummy SoundSteps { get; set; }

		[MoonTypeEditor("CustomVisualObject")]
		[MoonTypeConverter("CustomObject")]
		public Dummy SoundStepsRun { get; set; }

		[MoonTypeEditor("CustomVisualObject")]
		[MoonTypeConverter("CustomObject")]
		public Dummy SoundStepsCreep { get; set; }

		[MoonTypeEditor("CustomVisualObject")]
		[MoonTypeConverter("CustomObject")]
		public Dummy VoiceActivateObject { get; set; }

		[MoonTypeEditor("CustomVisualObject")]
		[MoonTypeConverter("CustomObject")]
		public Dummy VoiceActivated { get; set; }

		[MoonTypeEditor("CustomVisualObject")]
		[MoonTypeConverter("CustomObject")]
		public Dummy VoiceGoToTarget { get; set; }

		[MoonTypeEditor("CustomVisualObject")]
		[MoonTypeConverter("CustomObject")]
		public Dummy VoiceGrabLoot { get; set; }

		[MoonTypeEditor("CustomVisualObject")]
		[MoonTypeConverter("CustomObject")]
		public Dummy VoiceObjectActivated { get; set; }

		[MoonTypeEditor("CustomVisualObject")]
		[MoonTypeConverter("CustomObject")]
		public Dummy VoiceTargetUnavailable { get; set; }

		[MoonTypeEditor("CustomVisualObject")]
		[MoonTypeConverter("CustomObject")]
		public Dummy VoiceIdle { get; set; }
	}
}
