// Stand-in for the Moon engine's graphics manager: nothing is drawn; the geometry tree keeps the
// items queued for an update.
using System.Collections.Generic;
using Moon.Framework.Objects.Models.Scenes;

namespace Moon.Framework.Platform
{
	public class GraphicsManager
	{
		public GeometryItemsTree GeometryTree { get; } = new GeometryItemsTree();

		public class GeometryItemsTree
		{
			public List<IGeometryItem> Queued { get; } = new List<IGeometryItem>();

			public void QueueUpdate(IGeometryItem item)
			{
				if (!Queued.Contains(item))
					Queued.Add(item);
			}
		}
	}
}
