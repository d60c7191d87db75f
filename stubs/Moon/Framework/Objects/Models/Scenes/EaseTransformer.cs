// Stand-in for the Moon engine's easing mover: the object closes on its target by a share a
// second per axis, and lands on it once the time is up.
using Moon.Framework.Mathematics;
using Moon.Framework.Objects.Models.Abstracts;
using Moon.Framework.Script;

namespace Moon.Framework.Objects.Models.Scenes
{
	public class EaseTransformer : BasicObject
	{
		private readonly VisualObject _item;
		private readonly Vector _target;
		private readonly Vector _easing;
		private float _left;

		public EaseTransformer(VisualObject item, Vector target, Vector easing, float time)
		{
			_item = item;
			_target = target;
			_easing = easing;
			_left = time;
		}

		public ScriptCommandState State { get; } = new ScriptCommandState { IsExecuting = true };

		public override void Update(float time)
		{
			_left -= time;
			if (_left <= 0)
			{
				_item.AbsolutePosition = _target;
				_item.Scene?.RemoveUpdateObject(this);
				State.IsExecuting = false;
				return;
			}
			var position = _item.AbsolutePosition;
			var step = _easing * time;
			_item.AbsolutePosition = position + (_target - position) * new Vector(MathF.Saturate(step.x), MathF.Saturate(step.y), MathF.Saturate(step.z));
		}
	}
}
