using Moon.Framework.Engine.Graphics.GraphicsCanvas;
using Moon.Framework.Mathematics;
using Moon.Framework.Objects.Models.Abstracts;

namespace Zaldezo.Helpers
{
	/// <summary>
	/// Editor drawing shared by the options of the level's objects.
	/// </summary>
	public static class CanvasHelper
	{
		/// <summary>
		/// An arrow from <paramref name="sender"/> to the scene's object named
		/// <paramref name="objectName"/>, when there is one.
		/// </summary>
		public static void RenderConnection(Canvas canvas, VisualObject sender, string objectName)
		{
			if (sender == null || string.IsNullOrEmpty(objectName))
				return;
			var target = sender.Scene?.FindObjectByName(objectName);
			if (target != null)
				canvas.FillArrow(Color.Yellow, sender.AbsolutePosition, target.AbsolutePosition, 2);
		}
	}
}
