// Stand-in for the Moon engine's power ease: t to the power for a positive power, its mirror (an ease
// out) for a negative one.
using Moon.Framework.Mathematics;

namespace Moon.Framework.Objects.Models.Tween
{
	public class PowInNormalizedEase : Ease
	{
		public PowInNormalizedEase(float power)
			: base(t => power >= 0
				? (float) System.Math.Pow(t, power)
				: 1 - (float) System.Math.Pow(1 - t, -power))
		{
		}
	}
}
