// Stand-in for the Moon engine's smoothed float: its value eases towards a target as time passes.
using System;

namespace Moon.Framework.Objects.Behaviors.Helpers
{
	public class SFloat
	{
		private float _value;
		private float _target;
		private SConfig _config = SConfig.Fast;

		public void SetConfig(SConfig config)
		{
			_config = config;
		}

		public float Get()
		{
			return _value;
		}

		public void SetTarget(float target)
		{
			_target = target;
		}

		public void SetAll(float value)
		{
			_value = _target = value;
		}

		public void Update(float time)
		{
			_value += (_target - _value) * Math.Min(1, time * _config.Speed);
		}
	}
}
