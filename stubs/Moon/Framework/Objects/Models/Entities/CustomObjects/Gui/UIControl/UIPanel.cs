// Stand-in for the Moon engine's GUI panel: a control with a stencil mask that can be dragged by a
// touch (the scene carries it) and dropped on the objects its receivers name, calling its handlers.
using System;
using System.Collections;
using Moon.Framework.Objects.Models.Abstracts;

namespace Moon.Framework.Objects.Models.Entities.CustomObjects.Gui.UIControl
{
	public class UIPanel : VisualControl
	{
		/// <summary>
		/// The stencil mask the panel writes.
		/// </summary>
		public int Mask { get; set; } = 1;

		public bool Draggable { get; set; }

		/// <summary>
		/// The game's drag mode value.
		/// </summary>
		public object DragMode { get; set; }

		/// <summary>
		/// The game's receivers; each names (ObjectName) an object the panel may be dropped on.
		/// </summary>
		public IEnumerable DragReceiversData { get; set; }

		/// <summary>
		/// Handlers taking the panel and the game's drag data: when the drag starts, when it ends,
		/// and when the panel is dropped on a receiver (it returns whether it took the drop).
		/// </summary>
		public Delegate DragStartHandler { get; set; }

		public Delegate DragEndHandler { get; set; }

		public Delegate DragHandler { get; set; }

		/// <summary>
		/// Calls the handler with the panel and a new drag data object of the type it takes.
		/// </summary>
		internal void CallDragHandler(Delegate handler)
		{
			if (handler == null)
				return;
			var dataType = handler.Method.GetParameters()[1].ParameterType;
			handler.DynamicInvoke(this, dataType.IsAbstract ? null : Activator.CreateInstance(dataType));
		}
	}
}
