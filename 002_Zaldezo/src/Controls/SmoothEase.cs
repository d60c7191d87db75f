using Moon.Framework.Mathematics;

namespace Zaldezo.Controls
{
	/// <summary>
	/// A smooth step that overshoots by <c>overshoot</c> (negative: it first pulls back): the
	/// owl gun's springy recoil.
	/// </summary>
	public class SmoothEase : Ease
	{
		public SmoothEase(float overshoot)
			: base(t => t * t * (3 - 2 * t) + overshoot * t * (1 - t) * 4)
		{
		}
	}
}
