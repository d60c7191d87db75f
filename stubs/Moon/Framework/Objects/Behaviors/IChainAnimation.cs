// Stand-in for the Moon engine's tween step of an animation chain: the one value it drives on an object.
using Moon.Framework.Objects.Models.Abstracts;

namespace Moon.Framework.Objects.Behaviors
{
	public interface IChainAnimation
	{
		float GetValue(VisualObject target);

		void SetValue(VisualObject target, float value);
	}
}
