/*
 * Magnet options. Timeout is passed to the deactivation timer, and Range is the coin chase
 * distance. The editor draws that range as a yellow circle.
 */
using Moon.Framework.Core;
using Moon.Framework.Engine.Graphics.GraphicsCanvas;
using Moon.Framework.Mathematics;
using Moon.Framework.Objects.Behaviors;

namespace StandartBehaviors.Strongmen.PowerUps
{
	[GenerateBooster]
	public class MagnetBehaviorInternalOption : BasicPowerUpInternalOptions
	{
		public float Timeout { get; set; }

		public float Range { get; set; }

		public override void OnEditorRender(Moon.Framework.Objects.Models.Abstracts.PrefabOptionsEditorRenderArgs e)
		{
			e.Canvas.DrawCircle(Color.Yellow, e.Context.AbsolutePosition, Range);
		}

	}
}
