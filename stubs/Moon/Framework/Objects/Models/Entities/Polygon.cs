// Stand-in for the Moon engine's polygon object: its local points.
using System.Collections.Generic;
using Moon.Framework.Mathematics;
using Moon.Framework.Objects.Models.Abstracts;

namespace Moon.Framework.Objects.Models.Entities
{
	public class Polygon : VisualObject
	{
		public List<Vector> Points { get; } = new List<Vector>();

		public Vector[] GetVertexes()
		{
			return Points.ToArray();
		}
	}
}
