/*
 * Editable data of the hero prefab: animator, indicators, path mesh, box holder, walk speed,
 * fixture values and voice dummies, with object properties edited and converted as custom visual
 * objects. Unlike the wolf's options it has one speed and no jump reach, sounds or jump meshes.
 * ZaldezoBehavior moves a carried box to BoxHolder's absolute position every frame, or to the
 * hero's own position when BoxHolder is null.
 */
using Moon.Framework.Core;
using Moon.Framework.Objects.Models.Abstracts;
using Moon.Framework.Objects.Models.Entities;

namespace Zaldezo.Players
{
	[GenerateBooster]
	public class ZaldezoInternalOptions : PrefabInternalOptions, IAnimatorOptions, IVelocityOptions, IFixtureOptions, IActivePlayerIndicator,
		IPlayerTargetIndicator, IPathMesh, ICancelDisplayer, IPlayerVoiceOptions
	{
		/// <summary>
		/// The attribute ties ZaldezoAnimatorOptions to this object; ZaldezoController reads its
		/// clip names, prefixed by the skin, through the behaviour's AnimatorOptions.
		/// </summary>
		[MoonNativeData(typeof (ZaldezoAnimatorOptions))]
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
		/// Where a carried box sits, relative to the hero.
		/// </summary>
		[MoonTypeEditor("CustomVisualObject")]
		[MoonTypeConverter("CustomObject")]
		public VisualObject BoxHolder { get; set; }

		public float WalkVelocity { get; set; }

		public float FixtureOffsetX { get; set; }

		public float FixtureOffsetY { get; set; }

		public float FixtureRadius { get; set; }

		/// <summary>
		/// The voice dummies match the wolf's list name for name.
		/// </summary>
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
