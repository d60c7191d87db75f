using System.Collections.Generic;
using System.Linq;
using Moon.Framework.Mathematics;
using Moon.Framework.Mathematics.Geometry;

namespace Zaldezo.Scenes
{
	public class GraphSourcesModifierArgs
	{
		public List<GraphSourcesPolyline> Lines { get; } = new List<GraphSourcesPolyline>();

		/// <summary>
		/// Puts a point on the nearest segment of the lines, at the foot of
		/// <paramref name="position"/>, so that the graph gets a node there.
		/// </summary>
		public void AddProjection(Vector position)
		{
			GraphSourcesPolyline line = null;
			int index = 0;
			Vector foot = Vector.Empty;
			float distance = float.MaxValue;
			foreach (var polyline in Lines)
			{
				for (int i = 1; i < polyline.Points.Length; i++)
				{
					var projection = Edge.GetProjection(polyline.Points[i - 1], polyline.Points[i], position);
					var d = (projection - position).GetLengthXY();
					if (d < distance)
					{
						distance = d;
						line = polyline;
						index = i;
						foot = projection;
					}
				}
			}

			if (line == null || line.Points.Any(p => Vector.EqualXY(p, foot)))
				return;
			var points = line.Points.ToList();
			points.Insert(index, foot);
			line.Points = points.ToArray();
		}
	}
}
