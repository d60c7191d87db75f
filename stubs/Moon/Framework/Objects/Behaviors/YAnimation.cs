// Stand-in for the Moon engine's tween of an object's Y position.
using Moon.Framework.Objects.Models.Abstracts;

namespace Moon.Framework.Objects.Behaviors
{
	public class YAnimation : IChainAnimation
	{
		public float GetValue(VisualObject target)
		{
			return target.PositionY;
		}

		public void SetValue(VisualObject target, float value)
		{
			target.PositionY = value;
		}
	}
}
