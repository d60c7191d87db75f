using Moon.Framework.Core;
using Moon.Framework.Mathematics;
using Moon.Framework.Objects.Behaviors;
using Moon.Framework.Objects.Models.Abstracts;
using Moon.Framework.Objects.Models.Entities;
using Moon.Framework.Objects.Models.Scripting;
using Zaldezo.Common;
using Zaldezo.Scenes;

namespace Zaldezo.Controls
{
	/// <summary>
	/// The owl gun's options. While the graph is built the gun stands on the walk (a projection)
	/// and takes the walk nodes LeftDistance to each side of it as its control arc: the hero shoots
	/// from the end behind the gun.
	/// </summary>
	[GenerateBooster]
	public class OvlGunSharedOptions : PrefabBehaviorOptions<OvlGunInternalOptions>, IGraphModifier, IGraphSourcesModifier
	{
		/// <summary>
		/// What the shots are aimed at; the camera shows it too.
		/// </summary>
		[MoonTypeEditor("VisualObjectName")]
		public string Target { get; set; }

		public SceneGraphArc ControlArc { get; private set; }

		public override void OnSynchronizeOptions(IPrefabContext context)
		{
		}

		public ModifierPriority GetSourcesModifierProprity()
		{
			return ModifierPriority.WalkPlatforms;
		}

		public void ProcessGraphSources(GraphSourcesModifierArgs e)
		{
			if (Sender is VisualObject v)
			{
				var side = new Vector(InternalOptions.LeftDistance, 0);
				e.AddProjection(v.AbsolutePosition - side);
				e.AddProjection(v.AbsolutePosition + side);
			}
		}

		public ModifierPriority GetModifierProprity()
		{
			return ModifierPriority.Buttons;
		}

		public void ProcessGraph(GraphModifierArgs e)
		{
			if (!(Sender is VisualObject v))
				return;
			var side = new Vector(InternalOptions.LeftDistance, 0);
			var left = e.Builder.Graph.FindNearestNode(v.AbsolutePosition - side);
			var right = e.Builder.Graph.FindNearestNode(v.AbsolutePosition + side);
			ControlArc = left == null ? null : new SceneGraphArc(left, right, SceneGraphArcType.Walk, this);
		}
	}

	[GenerateBooster]
	public class OvlGunInternalOptions : PrefabInternalOptions, IAnimatorOptions
	{
		/// <summary>
		/// The bird that flies off where an owl crashes.
		/// </summary>
		[MoonNativeData(typeof (OvlGunAnimatorOptions))]
		[MoonTypeEditor("CustomVisualObject")]
		[MoonTypeConverter("CustomObject")]
		public VisualObject Animator { get; set; }

		[MoonTypeEditor("CustomVisualObject")]
		[MoonTypeConverter("CustomObject")]
		public Mesh2D Stick { get; set; }

		[MoonTypeEditor("CustomVisualObject")]
		[MoonTypeConverter("CustomObject")]
		public VisualObject Box { get; set; }

		[MoonTypeEditor("CustomVisualObject")]
		[MoonTypeConverter("CustomObject")]
		public Mesh2D Trajectory { get; set; }

		[MoonTypeEditor("CustomVisualObject")]
		[MoonTypeConverter("CustomObject")]
		public Mesh2D TrajectoryArrow { get; set; }

		[MoonTypeEditor("CustomVisualObject")]
		[MoonTypeConverter("CustomObject")]
		public VisualObject Owl { get; set; }

		[MoonTypeEditor("CustomVisualObject")]
		[MoonTypeConverter("CustomObject")]
		public VisualObject CrashEgg { get; set; }

		/// <summary>
		/// How far to the side of the gun the hero stands to shoot.
		/// </summary>
		public float LeftDistance { get; set; }

		[MoonTypeEditor("CustomVisualObject")]
		[MoonTypeConverter("CustomObject")]
		public Dummy SoundShot { get; set; }

		[MoonTypeEditor("CustomVisualObject")]
		[MoonTypeConverter("CustomObject")]
		public Dummy SoundCollision { get; set; }

		[MoonTypeEditor("CustomVisualObject")]
		[MoonTypeConverter("CustomObject")]
		public Dummy SoundCrashEgg { get; set; }
	}

	[GenerateBooster]
	public class OvlGunAnimatorOptions : BasicNativeDataModel
	{
	}
}
