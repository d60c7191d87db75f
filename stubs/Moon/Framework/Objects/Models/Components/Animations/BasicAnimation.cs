// Stand-in for the Moon engine's object animation: a named timeline that advances with the frames
// while it executes, looping when circled, optionally played in reverse.
using Moon.Framework.Objects.Models.Abstracts;
using Moon.Framework.Script;

namespace Moon.Framework.Objects.Models.Components.Animations
{
	public class BasicAnimation : BasicComponent
	{
		private AnimationTicker _ticker;
		private ScriptCommandState _state;

		public bool Circled { get; set; }

		public bool Reversed { get; set; }

		/// <summary>
		/// Length in seconds.
		/// </summary>
		public float Duration { get; set; } = 1;

		public float Time { get; protected set; }

		public float Speed { get; set; } = 1;

		public bool Executing { get; private set; }

		/// <summary>
		/// How fast the clip plays against its frames (its Speed).
		/// </summary>
		public float TimeScale
		{
			get { return Speed; }
			set { Speed = value; }
		}

		/// <summary>
		/// Share of the animation played, 0 to 1 (from the end when reversed).
		/// </summary>
		public float Progress
		{
			get
			{
				var progress = Duration > 0 ? Time / Duration : 1;
				return Reversed ? 1 - progress : progress;
			}
		}

		public void Start(float time = 0)
		{
			Time = time;
			Executing = true;
			OnStart();
			var scene = Owner?.Scene;
			if (scene != null)
			{
				_ticker = _ticker ?? new AnimationTicker(this);
				scene.AddUpdateObject(_ticker);
			}
			Apply();
		}

		/// <summary>
		/// Starts the animation; the state completes when it ends.
		/// </summary>
		public ScriptCommandState StartAsync()
		{
			return StartAsync(0);
		}

		/// <summary>
		/// Starts the animation at <paramref name="time"/>; the state completes when it ends.
		/// </summary>
		public ScriptCommandState StartAsync(float time)
		{
			Start(time);
			_state = new ScriptCommandState { IsExecuting = true };
			return _state;
		}

		public void Stop()
		{
			Executing = false;
			if (_ticker != null)
				Owner?.Scene?.RemoveUpdateObject(_ticker);
			var state = _state;
			_state = null;
			if (state != null)
				state.IsExecuting = false;
		}

		/// <summary>
		/// Advances the animation by <paramref name="time"/> seconds.
		/// </summary>
		public void Advance(float time)
		{
			if (!Executing)
				return;
			Time += time * Speed;
			if (Time >= Duration && Circled && Duration > 0)
				Time %= Duration;
			var ended = Time >= Duration;
			if (ended)
				Time = Duration;
			Apply();
			if (ended)
				Stop();
		}

		protected virtual void OnStart()
		{
		}

		/// <summary>
		/// Puts the object in the pose of the current time.
		/// </summary>
		protected virtual void Apply()
		{
		}

		private class AnimationTicker : BasicObject
		{
			private readonly BasicAnimation _animation;

			public AnimationTicker(BasicAnimation animation)
			{
				_animation = animation;
			}

			public override void Update(float time)
			{
				_animation.Advance(time);
			}
		}
	}
}
