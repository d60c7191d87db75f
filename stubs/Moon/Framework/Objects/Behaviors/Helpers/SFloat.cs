// Stand-in for the Moon engine's smoothed float: its value eases towards a target as time passes,
// by a share of the way per second or along an ease curve in a set time.
using System;

namespace Moon.Framework.Objects.Behaviors.Helpers
{
	public class SFloat
	{
		private float _value;
		private float _target;
		private float _start;
		private float _elapsed;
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
			_start = _value;
			_elapsed = 0;
		}

		public void SetAll(float value)
		{
			_value = _target = value;
		}

		public bool IsUpdating()
		{
			return _value != _target;
		}

		public void Update(float time)
		{
			if (_config.Time <= 0)
			{
				_value += (_target - _value) * Math.Min(1, time * _config.Speed);
				return;
			}
			_elapsed += time;
			var share = Math.Min(1, _elapsed / _config.Time);
			_value = share >= 1 ? _target : _start + (_target - _start) * (_config.Ease?.Interpolate(share) ?? share);
		}
	}
}
