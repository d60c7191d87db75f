// Stand-in for the Moon engine's rotation tween: from the object's rotation to a target angle.
using Moon.Framework.Mathematics;

namespace Moon.Framework.Objects.Models.Components.Animations
{
	public class RotateAnimation : BasicAnimation
	{
		private float _from;
		private float _to;

		public void SetRotate(float angle, float duration)
		{
			_to = angle;
			Duration = duration;
		}

		protected override void OnStart()
		{
			_from = Owner.Rotation;
		}

		protected override void Apply()
		{
			Owner.Rotation = MathF.Lerp(_from, _to, Progress);
		}
	}
}
