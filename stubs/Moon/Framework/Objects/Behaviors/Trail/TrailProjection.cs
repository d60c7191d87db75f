// Stand-in for the Moon engine's point on a trail: where it is and the trail's direction there.
using Moon.Framework.Mathematics;

namespace Moon.Framework.Objects.Behaviors.Trail
{
	public class TrailProjection
	{
		private readonly Vector2 _direction;

		public TrailProjection(Vector2 position, Vector2 direction)
		{
			Position = position;
			_direction = direction;
		}

		public Vector2 Position { get; }

		/// <summary>
		/// The trail's direction at the point, in radians from the X axis.
		/// </summary>
		public float GetTangentAngle()
		{
			return MathF.Atan2(_direction.y, _direction.x);
		}
	}
}
