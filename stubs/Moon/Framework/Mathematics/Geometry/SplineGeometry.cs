// Stand-in for the Moon engine's polyline measure: length and the point at a distance along it.
using System;
using System.Collections.Generic;

namespace Moon.Framework.Mathematics.Geometry
{
	public class SplineGeometry
	{
		private readonly List<Vector> _points;

		public SplineGeometry(List<Vector> points, float tension = 0)
		{
			_points = points;
			for (var i = 1; i < points.Count; i++)
				Length += (points[i] - points[i - 1]).GetLengthXY();
		}

		/// <summary>
		/// The points joined by straight segments (the detail of the curve is not needed), back to
		/// the first when <paramref name="closed"/>.
		/// </summary>
		public SplineGeometry(List<Vector> points, float tension, int detail, bool closed)
			: this(closed && points.Count > 0 ? new List<Vector>(points) { points[0] } : points, tension)
		{
		}

		public float Length { get; }

		public Vector GetPointByDist(float distance)
		{
			return GetPointByDist(distance, out _);
		}

		/// <summary>
		/// The point <paramref name="distance"/> along the line (clamped to its ends), and the
		/// angle of the segment there.
		/// </summary>
		public Vector GetPointByDist(float distance, out float angle)
		{
			angle = 0;
			if (_points.Count == 0)
				return Vector.Empty;
			for (var i = 1; i < _points.Count; i++)
			{
				var segment = _points[i] - _points[i - 1];
				var length = segment.GetLengthXY();
				angle = (float)Math.Atan2(segment.y, segment.x);
				if (distance <= length)
					return _points[i - 1] + segment * (length > 0 ? Math.Max(0, distance) / length : 0);
				distance -= length;
			}
			return _points[_points.Count - 1];
		}
	}
}
