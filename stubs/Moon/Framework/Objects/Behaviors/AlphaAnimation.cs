// Stand-in for the Moon engine's fade tween: from the object's alpha to a target alpha.
using Moon.Framework.Mathematics;
using Moon.Framework.Objects.Models.Abstracts;
using Moon.Framework.Objects.Models.Components.Animations;

namespace Moon.Framework.Objects.Behaviors
{
	public class AlphaAnimation : BasicAnimation, IChainAnimation
	{
		private float _from;
		private float _to;

		public void SetAlpha(float target, float duration)
		{
			_to = target;
			Duration = duration;
		}

		public float GetValue(VisualObject target)
		{
			return target.ColorA;
		}

		public void SetValue(VisualObject target, float value)
		{
			target.ColorA = value;
		}

		protected override void OnStart()
		{
			_from = Owner.ColorA;
		}

		protected override void Apply()
		{
			Owner.ColorA = MathF.Lerp(_from, _to, Progress);
		}
	}
}
