/*
 * Draws an editor link from one visual object to another: a thick curve that ends 30 units short
 * of the target in Y, with a small arrowhead there. Nothing is drawn when either object is null.
 */
using Moon.Framework.Engine.Graphics.GraphicsCanvas;
using Moon.Framework.Mathematics;
using Moon.Framework.Objects.Models.Abstracts;

namespace StandartBehaviors.Strongmen.Misc
{
	public static class CanvasHelper
	{
		public static void RenderConnection(Canvas canvas, VisualObject sender, VisualObject objectToActivate)
		{
			if ((sender == null) || (objectToActivate == null))
				return;

			// Half the XY distance sets how far the curve's shifted points sit in negative Y.
			// Objects 200 apart give an offset of 100.
			var overFlow = (sender.AbsolutePosition - objectToActivate.AbsolutePosition).GetLengthXY() / 2;

			var overFlowVector = new Vector(0, -overFlow);

			var deflect = new Vector(0, 30);

			var color = Color.DarkRed;

			canvas.FillCurve(color, sender.AbsolutePosition + overFlowVector, sender.AbsolutePosition, objectToActivate.AbsolutePosition - deflect + overFlowVector,
				objectToActivate.AbsolutePosition - deflect, 4);

			canvas.FillArrow(color, objectToActivate.AbsolutePosition - deflect, objectToActivate.AbsolutePosition - deflect + new Vector(0, 10), 10);
		}
	}
}
