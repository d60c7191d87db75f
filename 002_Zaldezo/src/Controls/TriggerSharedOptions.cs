using Moon.Framework.Core;
using Moon.Framework.Mathematics;
using Moon.Framework.Mathematics.Geometry;
using Moon.Framework.Objects.Models.Abstracts;
using Moon.Framework.Objects.Models.Entities;
using Moon.Framework.Objects.Models.Events;
using Moon.Framework.Objects.Models.Scripting;
using Zaldezo.Helpers;
using Zaldezo.Scenes;

namespace Zaldezo.Controls
{
	/// <summary>
	/// A lever's or pressure button's options: the object it switches, its code figure, its
	/// countdown, its script events and its camera. Like the valve's, it takes the next trigger
	/// number while the graph is built and stands on the walk as a projection.
	/// </summary>
	[GenerateBooster]
	public class TriggerSharedOptions : PrefabBehaviorOptions<TriggerInternalOptions>, IEditorRender, IGraphModifier, IGraphSourcesModifier
	{
		private int _index;

		[MoonBehaviorTypeFilter(typeof (ITriggerBehavior))]
		[MoonTypeEditor("VisualObjectName")]
		public string ObjectToActivate { get; set; }

		/// <summary>
		/// The trigger is on.
		/// </summary>
		public bool Enabled { get; set; }

		public TriggerCameraMode CameraMode { get; set; }

		/// <summary>
		/// The camera also shows the object when the trigger switches it off.
		/// </summary>
		public bool FocusOnDisable { get; set; }

		/// <summary>
		/// Seconds a released pressure button stays on.
		/// </summary>
		public float Timer { get; set; }

		/// <summary>
		/// The figure a pressure button adds to the scene's code while it is held.
		/// </summary>
		public ButtonsSymbolCode Code { get; set; }

		public Event TriggerEnabled { get; set; }

		public Event TriggerDisabled { get; set; }

		public override void OnSynchronizeOptions(IPrefabContext context)
		{
		}

		public void EditorRender(EditorRenderArgs e)
		{
			CanvasHelper.RenderConnection(e.Canvas, e.Sender, ObjectToActivate);
		}

		/// <summary>
		/// Shows the trigger's number on <paramref name="text"/>.
		/// </summary>
		public static void UpdateText(TextItem text, int index)
		{
			if (text == null)
				return;
			text.Text = index == 0 ? string.Empty : $"<p align='center'>{index}</p>";
		}

		public string GetIndexText()
		{
			if (_index == 0)
				return string.Empty;

			return $"<p align='center'>{_index}</p>";
		}

		/// <summary>
		/// Of the children named Figure0 to Figure3, only the one of the trigger's code shows.
		/// </summary>
		public void UpdateFigure()
		{
			if (!(Sender is VisualObject v))
				return;

			for (var i = 0; i < 4; i++)
			{
				var figure = v.FindObjectByName("Figure" + i);
				if (figure != null)
					figure.Visible = ((int)Code & (1 << i)) != 0;
			}
		}

		/// <summary>
		/// The stretch of walk before the trigger, as wide as half its activation radius, whose ends
		/// the hero steps to.
		/// </summary>
		public Edge GetDivideEdge()
		{
			var p = ((VisualObject)Sender).AbsolutePosition;
			var half = new Vector(InternalOptions.ActivationRadius * 0.25f, 0);
			return new Edge(p - half, p + half);
		}

		public ModifierPriority GetSourcesModifierProprity()
		{
			return ModifierPriority.WalkPlatforms;
		}

		public void ProcessGraphSources(GraphSourcesModifierArgs e)
		{
			if (Sender is VisualObject v)
				e.AddProjection(v.AbsolutePosition);
		}

		public ModifierPriority GetModifierProprity()
		{
			return ModifierPriority.Buttons;
		}

		public void ProcessGraph(GraphModifierArgs e)
		{
			e.Builder.TriggersIndex++;
			_index = e.Builder.TriggersIndex;
		}
	}
}
