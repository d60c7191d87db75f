// Stand-in for the Moon engine's swipe trail: the points a touch passed through, each kept for the
// trail's lifetime; the point of the trail nearest a given point; a strip mesh along it.
using System.Collections.Generic;
using System.Linq;
using Moon.Framework.Mathematics;
using Moon.Framework.Platform.Rendering;

namespace Moon.Framework.Objects.Behaviors.Trail
{
	public class Trail
	{
		private readonly List<KeyValuePair<Vector2, float>> _points = new List<KeyValuePair<Vector2, float>>();
		private float _lifeTime;

		public float Z { get; set; }

		/// <summary>
		/// Width of the drawn strip.
		/// </summary>
		public float Width { get; set; } = 10;

		public IEnumerable<Vector2> Points => _points.Select(p => p.Key);

		/// <summary>
		/// Starts a new trail whose points last <paramref name="lifeTime"/> seconds.
		/// </summary>
		public void Start(float lifeTime)
		{
			_lifeTime = lifeTime;
			_points.Clear();
		}

		public void UpdatePosition(Vector2 position)
		{
			_points.Add(new KeyValuePair<Vector2, float>(position, 0));
		}

		/// <summary>
		/// Ages the points by <paramref name="time"/>; those past the lifetime are dropped.
		/// </summary>
		public void Update(float time)
		{
			var aged = _points.Select(p => new KeyValuePair<Vector2, float>(p.Key, p.Value + time)).Where(p => p.Value <= _lifeTime).ToArray();
			_points.Clear();
			_points.AddRange(aged);
		}

		/// <summary>
		/// The trail's middle point; null while it has fewer than two points.
		/// </summary>
		public TrailProjection GetMiddle()
		{
			if (_points.Count < 2)
				return null;
			return Segment(_points.Count / 2 - 1, 1);
		}

		/// <summary>
		/// The point of the trail nearest <paramref name="point"/>; null while it has fewer than two
		/// points.
		/// </summary>
		public TrailProjection GetProjection(Vector2 point)
		{
			TrailProjection best = null;
			var bestDistance = float.MaxValue;
			for (var i = 0; i + 1 < _points.Count; i++)
			{
				var a = _points[i].Key;
				var b = _points[i + 1].Key;
				var dx = b.x - a.x;
				var dy = b.y - a.y;
				var length = dx * dx + dy * dy;
				var t = length > 0 ? MathF.Clamp(((point.x - a.x) * dx + (point.y - a.y) * dy) / length, 0, 1) : 0;
				var projection = Segment(i, t);
				var distance = Square(projection.Position.x - point.x) + Square(projection.Position.y - point.y);
				if (distance < bestDistance)
				{
					best = projection;
					bestDistance = distance;
				}
			}
			return best;
		}

		/// <summary>
		/// One strip along the trail, <see cref="Width"/> wide, at depth <see cref="Z"/>.
		/// </summary>
		public RenderVertexModel[][] GetRenderMeshes()
		{
			var strip = new List<RenderVertexModel>();
			for (var i = 0; i + 1 < _points.Count; i++)
			{
				var a = _points[i].Key;
				var angle = Segment(i, 0).GetTangentAngle() + MathF.PIOver2;
				var side = new Vector(MathF.Cos(angle), MathF.Sin(angle)) * (Width / 2);
				var u = (float)i / (_points.Count - 1);
				strip.Add(new RenderVertexModel(new Vector(a.x, a.y, Z) + side, 0xFFFFFFFF, u, 0));
				strip.Add(new RenderVertexModel(new Vector(a.x, a.y, Z) - side, 0xFFFFFFFF, u, 1));
			}
			return new[] { strip.ToArray() };
		}

		private TrailProjection Segment(int i, float t)
		{
			var a = _points[i].Key;
			var b = _points[i + 1].Key;
			return new TrailProjection(new Vector2(a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t), new Vector2(b.x - a.x, b.y - a.y));
		}

		private static float Square(float value) => value * value;
	}
}
