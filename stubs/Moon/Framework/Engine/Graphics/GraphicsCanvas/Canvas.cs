// Stand-in for the Moon engine's editor canvas: nothing is drawn; the shapes are kept.
using System.Collections.Generic;
using Moon.Framework.Mathematics;

namespace Moon.Framework.Engine.Graphics.GraphicsCanvas
{
	public class Canvas
	{
		public List<string> Drawn { get; } = new List<string>();

		public void DrawCircle(Color color, Vector center, float radius)
		{
			Drawn.Add("circle " + center + " " + radius);
		}

		public void DrawRect(Color color, Vector position, float width, float height)
		{
			Drawn.Add("rect " + position + " " + width + "x" + height);
		}

		public void FillArrow(Color color, Vector from, Vector to, float width)
		{
			Drawn.Add("arrow " + from + " " + to);
		}

		public void FillCurve(Color color, Vector from, Vector control1, Vector control2, Vector to, float width)
		{
			Drawn.Add("curve " + from + " " + to);
		}
	}
}
