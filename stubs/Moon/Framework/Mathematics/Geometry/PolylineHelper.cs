// Stand-in for the Moon engine's polyline helper: where a point projects onto a polyline.
namespace Moon.Framework.Mathematics.Geometry
{
	public static class PolylineHelper
	{
		public static float GetProjectionPercent(Vector[] path, Vector point)
		{
			return GetProjectionPercent(path, point, out _);
		}

		/// <summary>
		/// The share (0 to 1) of the polyline's length at the point nearest to
		/// <paramref name="point"/>; <paramref name="distance"/> is how far the point is from it.
		/// </summary>
		public static float GetProjectionPercent(Vector[] path, Vector point, out float distance)
		{
			distance = float.MaxValue;
			if (path == null || path.Length == 0)
				return 0;
			float total = 0;
			float best = 0;
			for (var i = 1; i < path.Length; i++)
			{
				var segment = path[i] - path[i - 1];
				var length = segment.GetLengthXY();
				var t = length > 0 ? MathF.Saturate(Vector.DotProduct(point - path[i - 1], segment) / (length * length)) : 0;
				var d = (path[i - 1] + segment * t - point).GetLengthXY();
				if (d < distance)
				{
					distance = d;
					best = total + t * length;
				}
				total += length;
			}
			if (path.Length == 1)
				distance = (path[0] - point).GetLengthXY();
			return total > 0 ? best / total : 0;
		}
	}
}
