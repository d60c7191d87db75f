// Stand-in for the Moon engine's easing settings of a smoothed float: a share of the way per second,
// or an ease curve over a given time.
using Moon.Framework.Mathematics;

namespace Moon.Framework.Objects.Behaviors.Helpers
{
	public class SConfig
	{
		public static readonly SConfig Fast = new SConfig { Speed = 10 };

		public SConfig()
		{
		}

		public SConfig(Ease ease, float time)
		{
			Ease = ease;
			Time = time;
		}

		/// <summary>
		/// Share of the remaining distance covered per second.
		/// </summary>
		public float Speed { get; set; }

		public Ease Ease { get; }

		/// <summary>
		/// Seconds from the value to a new target along <see cref="Ease"/>; 0 uses <see cref="Speed"/>.
		/// </summary>
		public float Time { get; }
	}
}
