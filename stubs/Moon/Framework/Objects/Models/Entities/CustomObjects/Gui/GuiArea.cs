// Stand-in for the Moon engine's GUI area: a rectangle of the screen that hands its touches to
// the handlers set on it.
using System;
using Moon.Framework.Mathematics;
using Moon.Framework.Objects.Models.Abstracts;

namespace Moon.Framework.Objects.Models.Entities.CustomObjects.Gui
{
	public class GuiArea : VisualObject
	{
		public Action<Vector> GuiAreaDownHandler { get; set; }

		public Action<Vector> GuiAreaMoveHandler { get; set; }

		public Action<Vector> GuiAreaUpHandler { get; set; }
	}
}
