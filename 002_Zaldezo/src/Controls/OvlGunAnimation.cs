using Moon.Framework.Mathematics;
using Moon.Framework.Objects.Behaviors;
using Moon.Framework.Objects.Models.Abstracts;

namespace Zaldezo.Controls
{
	/// <summary>
	/// Tweens the owl gun's pull (its x, on the side the gun faces) without a trajectory: the
	/// recoil after a shot.
	/// </summary>
	public class OvlGunAnimation : IChainAnimation
	{
		public float GetValue(VisualObject target)
		{
			return target.BehaviorInstance is OvlGunBehavior gun ? gun.GetDirection().x * (target.ScaleX < 0 ? -1 : 1) : 0;
		}

		public void SetValue(VisualObject target, float value)
		{
			if (target.BehaviorInstance is OvlGunBehavior gun)
				gun.UpdateDirection(new Vector(value * (target.ScaleX < 0 ? -1 : 1), 0), false, false);
		}
	}
}
