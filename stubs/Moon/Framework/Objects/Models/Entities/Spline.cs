// Stand-in for the Moon engine's spline object: a polyline of local points.
using System.Collections.Generic;
using Moon.Framework.Mathematics;
using Moon.Framework.Objects.Models.Abstracts;

namespace Moon.Framework.Objects.Models.Entities
{
	public class Spline : VisualObject
	{
		public List<Vector> Points { get; } = new List<Vector>();

		public Spline SplinePoints => this;

		public Vector[] GetVertexes()
		{
			return Points.ToArray();
		}
	}
}
