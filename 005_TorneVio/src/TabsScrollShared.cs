/*
 * Options for TabsScrollBehavior: the tab group's path, and its width, compared with the viewport
 * to decide whether scrolling can start. It also holds the X clamp range, the vertical band where
 * a press may begin, and a factor on finger movement.
 */
using Moon.Framework.Core;
using Moon.Framework.Objects.Models.Abstracts;

namespace TorneVio
{
	[GenerateBooster]
	public class TabsScrollShared : BehaviorOptions
	{
		private string tabsGroupPath;
		[MoonTypeEditor("VisualObjectPath")]
		public string TabsGroupPath { get { return this.tabsGroupPath; } }

		private float tabsGroupWidth;
		public float TabsGroupWidth { get { return this.tabsGroupWidth; } }

		private float minX;
		public float MinX { get { return this.minX; } }

		private float maxX;
		public float MaxX { get { return this.maxX; } }

		private float hitareaTop;
		public float HitareaTop { get { return this.hitareaTop; } }

		private float hitareaBottom;
		public float HitareaBottom { get { return this.hitareaBottom; } }

		/// <summary>
		/// The default 1 moves the tabs exactly with the finger; 0.5 moves them half as far.
		/// </summary>
		private float deceleration;
		[MoonDefaultValue("1.0f")]
		public float Deceleration { get { return this.deceleration; } }
	}
}
