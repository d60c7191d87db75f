// Stand-in for the Moon engine's easing settings of a smoothed float.
namespace Moon.Framework.Objects.Behaviors.Helpers
{
	public class SConfig
	{
		public static readonly SConfig Fast = new SConfig { Speed = 10 };

		/// <summary>
		/// Share of the remaining distance covered per second.
		/// </summary>
		public float Speed { get; set; }
	}
}
