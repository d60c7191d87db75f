// Stand-in for the Moon engine's move tween: from where the object is to a target position in its
// parent (as its transform holds it).
using Moon.Framework.Mathematics;

namespace Moon.Framework.Objects.Models.Components.Animations
{
	public class TranslateAnimation : BasicAnimation
	{
		private Vector _from;
		private Vector _to;

		public void SetTranslate(Vector target, float duration)
		{
			_to = target;
			Duration = duration;
		}

		protected override void OnStart()
		{
			_from = Owner.Transform.Position;
		}

		protected override void Apply()
		{
			Owner.Transform.Position = Vector.Lerp(_from, _to, Progress);
		}
	}
}
