/*
 * Shared trigger settings plus an editor preview. Rendering draws the internal radius and puts the
 * animator skeleton in the idle animation that matches whether the linked activation object is
 * enabled. It then draws a connection arrow to that object.
 */
using System.Linq;
using Moon.Framework.Core;
using Moon.Framework.Engine.Graphics.GraphicsCanvas;
using Moon.Framework.Engine.StaticSerialization;
using Moon.Framework.Mathematics;
using Moon.Framework.Objects.Models.Abstracts;
using Moon.Framework.Objects.Models.Entities;
using Moon.Framework.Objects.Models.Events;
using Moon.Framework.Objects.Models.Scripting;
using Moon.Framework.Objects.Behaviors;

namespace StandartBehaviors.Strongmen.Misc
{
	[GenerateBooster]
	public class TriggerBehaviorSharedOptions : BasicPrefabBehaviorOptions<TriggerBehaviorInternalOptions>
	{
		[MoonTypeConverter("CustomObject")]
		[MoonTypeEditor("CustomVisualObject")]
		public VisualObject ActivationObject { get; set; }

		[MoonUrl]
		public Event Activated { get; set; }

		/// <summary>
		/// Backing field for ActivateOnAttack, which starts as true.
		/// </summary>
		bool _activateOnAttack = true;

		public bool ActivateOnAttack
		{
			get { return _activateOnAttack; }
			set { _activateOnAttack = value; }
		}

		public override void OnEditorRender(PrefabOptionsEditorRenderArgs e)
		{
			base.OnEditorRender(e);

			if (InternalOptions == null)
				return;

			e.Canvas.DrawCircle(Color.Blue, e.Context.AbsolutePosition, InternalOptions.Radius);

			var animatorOptions = InternalOptions.Animator?.NativeDataModel as TriggerAnimatorOptions;

			// Each early return also skips the connection arrow. The arrow appears only when the
			// animator carries TriggerAnimatorOptions and the activation object's options expose a
			// non-null Enabled.
			if (animatorOptions == null)
				return;

			var activationObjectOptions = ActivationObject?.BehaviorOptions as ITriggerBehaviorOptions;

			var isEnabled = activationObjectOptions?.Enabled;

			if (isEnabled == null)
				return;

			var animationName = isEnabled.Value ? animatorOptions.AnimationNameActivatedIdle : animatorOptions.AnimationNameIdle;

			var skeleton = InternalOptions.Animator as Skeleton;

			if (skeleton != null)
			{
				// Starts the first skeleton animation with the chosen name at position 0. If no
				// name matches, nothing is started.
				skeleton.Components.OfType<Moon.Framework.Objects.Models.Components.Animations.SkeletonAnimation>()
					.FirstOrDefault(x => x.Name == animationName)?.Start(0);
			}

			if (ActivationObject == null)
				return;

			CanvasHelper.RenderConnection(e.Canvas, e.Sender as VisualObject, ActivationObject);
		}

		public bool IsSwitch { get; set; }
	}
}
