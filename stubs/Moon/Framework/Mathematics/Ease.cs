// Stand-in for the Moon engine's easing curves: each maps the share of time played (0 to 1) to the share of the way.
namespace Moon.Framework.Mathematics
{
	public class Ease
	{
		private readonly System.Func<float, float> _curve;

		public Ease(System.Func<float, float> curve)
		{
			_curve = curve;
		}

		public static readonly Ease Linear = new Ease(t => t);

		public static readonly Ease Quadric = new Ease(t => t * t);

		public static readonly Ease Smooth = new Ease(t => t * t * (3 - 2 * t));

		public static readonly Ease SoftSmooth = new Ease(t => t * t * t * (t * (6 * t - 15) + 10));

		public static readonly Ease SmoothQuadric = new Ease(t => t < 0.5f ? 2 * t * t : 1 - 2 * (1 - t) * (1 - t));

		public virtual float Interpolate(float t)
		{
			return _curve(t);
		}
	}
}
