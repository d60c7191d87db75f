// Stand-in for the Moon engine's animation chain: tweens played one after another on one object.
using System.Collections.Generic;
using Moon.Framework.Mathematics;
using Moon.Framework.Objects.Models.Abstracts;
using Moon.Framework.Script;

namespace Moon.Framework.Objects.Behaviors
{
	public class AnimationChain
	{
		private readonly List<Step> _steps = new List<Step>();
		private VisualObject _target;
		private int _index;
		private float _time;
		private float _from;
		private float _secondFrom;
		private bool _manual;
		private Ticker _ticker;
		private ScriptCommandState _state;

		public bool IsExecuting { get; private set; }

		/// <summary>
		/// Appends a tween of <typeparamref name="T"/>'s value to <paramref name="value"/> over
		/// <paramref name="duration"/> seconds.
		/// </summary>
		public AnimationChain Add<T>(float duration, Ease ease, float value) where T : IChainAnimation, new()
		{
			_steps.Add(new Step { Animation = new T(), Duration = duration, Ease = ease, Value = value });
			return this;
		}

		/// <summary>
		/// Appends a move of the object's X and Y to (<paramref name="x"/>, <paramref name="y"/>).
		/// </summary>
		public AnimationChain AddPosition2DAnimation(float duration, Ease ease, float x, float y)
		{
			_steps.Add(new Step { Animation = new XAnimation(), Duration = duration, Ease = ease, Value = x, Second = new YAnimation(), SecondValue = y });
			return this;
		}

		/// <summary>
		/// Plays the chain on <paramref name="target"/>; it advances with the target's scene frames
		/// unless the caller drives it with Update.
		/// </summary>
		public void Start(VisualObject target)
		{
			_target = target;
			_index = 0;
			_time = 0;
			IsExecuting = _steps.Count > 0;
			if (IsExecuting)
				TakeStart();
			var scene = target?.Scene;
			if (IsExecuting && scene != null)
			{
				_ticker = _ticker ?? new Ticker(this);
				scene.AddUpdateObject(_ticker);
			}
		}

		public ScriptCommandState StartAsync(VisualObject target)
		{
			_state = new ScriptCommandState { IsExecuting = true };
			var state = _state;
			Start(target);
			if (!IsExecuting)
				Finish();
			return state;
		}

		public void Update(float time)
		{
			_manual = true;
			Advance(time);
		}

		/// <summary>
		/// Stops the chain on <paramref name="target"/> where it is and forgets its steps.
		/// </summary>
		public void Terminate(VisualObject target)
		{
			if (_target == target)
				Finish();
			_steps.Clear();
		}

		private void Advance(float time)
		{
			if (!IsExecuting)
				return;
			_time += time;
			while (IsExecuting)
			{
				var step = _steps[_index];
				var share = step.Duration > 0 ? MathF.Saturate(_time / step.Duration) : 1;
				step.Animation.SetValue(_target, MathF.Lerp(_from, step.Value, step.Ease.Interpolate(share)));
				step.Second?.SetValue(_target, MathF.Lerp(_secondFrom, step.SecondValue, step.Ease.Interpolate(share)));
				if (share < 1)
					return;
				_time -= step.Duration;
				_index++;
				if (_index >= _steps.Count)
				{
					Finish();
					return;
				}
				TakeStart();
			}
		}

		private void TakeStart()
		{
			var step = _steps[_index];
			_from = step.Animation.GetValue(_target);
			if (step.Second != null)
				_secondFrom = step.Second.GetValue(_target);
		}

		private void Finish()
		{
			IsExecuting = false;
			if (_ticker != null)
				_target?.Scene?.RemoveUpdateObject(_ticker);
			var state = _state;
			_state = null;
			if (state != null)
				state.IsExecuting = false;
		}

		private class Step
		{
			public IChainAnimation Animation;
			public float Duration;
			public Ease Ease;
			public float Value;
			public IChainAnimation Second;
			public float SecondValue;
		}

		private class XAnimation : IChainAnimation
		{
			public float GetValue(VisualObject target)
			{
				return target.PositionX;
			}

			public void SetValue(VisualObject target, float value)
			{
				target.PositionX = value;
			}
		}

		private class Ticker : Models.Abstracts.BasicObject
		{
			private readonly AnimationChain _chain;

			public Ticker(AnimationChain chain)
			{
				_chain = chain;
			}

			public override void Update(float time)
			{
				if (!_chain._manual)
					_chain.Advance(time);
			}
		}
	}
}
