/*
 * Shared tutorial settings: the text shown, the tap that ends the tutorial and selects which help
 * object appears, and start and finish events that are raised after the internal ones. The editor
 * preview draws the sensor radius as a blue circle.
 */
using Moon.Framework.Core;
using Moon.Framework.Objects.Models.Abstracts;
using Moon.Framework.Objects.Models.Events;
using Moon.Framework.Engine.StaticSerialization;
using Moon.Framework.Engine.Graphics.GraphicsCanvas;
using Moon.Framework.Mathematics;
using Moon.Framework.Objects.Behaviors;

namespace StandartBehaviors.Strongmen.Misc
{
	[GenerateBooster]
	public class TutorialBehaviorSharedOptions : BasicPrefabBehaviorOptions<TutorialBehaviorInternalOptions>
	{
		public string Text { get; set; }

        public UserAction Action { get; set; }

		[MoonUrl]
        public Event StartTutorial { get; set; }

        [MoonUrl]
        public Event FinishTutorial { get; set; }

		public override void OnEditorRender(PrefabOptionsEditorRenderArgs e)
		{
			base.OnEditorRender(e);

			e.Canvas.DrawCircle(Color.Blue, e.Context.AbsolutePosition, InternalOptions.Radius);
		}
	}
}
