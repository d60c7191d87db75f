// Stand-in for the Moon engine's animation lookup of a state controller, with per-animation speed.
using System.Collections.Generic;
using Moon.Framework.Objects.Models.Components.Animations;

namespace Moon.Framework.Objects.Behaviors.States
{
	public class AnimationController
	{
		private readonly IBehaviorAnimationContainer _container;
		private readonly Dictionary<string, float> _scales = new Dictionary<string, float>();

		public AnimationController(IBehaviorAnimationContainer container)
		{
			_container = container;
		}

		public void SetAnimationScale(string name, float scale)
		{
			if (name == null)
				return;
			_scales[name] = scale;
			var animation = Find(name);
			if (animation != null)
				animation.Speed = scale;
		}

		public BasicAnimation Find(string name)
		{
			if (name == null)
				return null;
			var animation = _container.FindAnimation(name);
			if (animation != null && _scales.TryGetValue(name, out var scale))
				animation.Speed = scale;
			return animation;
		}
	}
}
