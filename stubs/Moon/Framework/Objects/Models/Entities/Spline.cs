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

		/// <summary>
		/// Whether the last point joins back to the first.
		/// </summary>
		public bool Closed { get; set; }

		/// <summary>
		/// The curve's tension; this stand-in joins the points by straight segments.
		/// </summary>
		public float Tension { get; set; }

		public Vector[] GetVertexes()
		{
			return Points.ToArray();
		}

		/// <summary>
		/// The distance along the spline of each of its points, from the first.
		/// </summary>
		public List<float> BasicPointsDistances
		{
			get
			{
				var distances = new List<float>();
				float distance = 0;
				for (int i = 0; i < Points.Count; i++)
				{
					if (i > 0)
						distance += (Points[i] - Points[i - 1]).GetLength();
					distances.Add(distance);
				}
				return distances;
			}
		}

		public float Length
		{
			get
			{
				var distances = BasicPointsDistances;
				if (distances.Count == 0)
					return 0;
				var length = distances[distances.Count - 1];
				return Closed ? length + (Points[0] - Points[Points.Count - 1]).GetLength() : length;
			}
		}

		/// <summary>
		/// The point at <paramref name="distance"/> along the spline, held at its ends (or wrapped
		/// round when it is closed).
		/// </summary>
		public Vector GetPointByDist(float distance)
		{
			if (Points.Count == 0)
				return Vector.Empty;
			var length = Length;
			if (Closed && length > 0)
				distance = ((distance % length) + length) % length;
			var count = Closed ? Points.Count + 1 : Points.Count;
			for (int i = 1; i < count; i++)
			{
				var a = Points[i - 1];
				var b = Points[i % Points.Count];
				var segment = (b - a).GetLength();
				if (distance <= segment && segment > 0)
					return Vector.Lerp(a, b, System.Math.Max(0, distance) / segment);
				distance -= segment;
			}
			return Closed ? Points[0] : Points[Points.Count - 1];
		}
	}
}
