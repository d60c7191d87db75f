// Stand-in for the Moon engine's object animation: a named timeline that advances with the frames
// while it executes, looping when circled.
using Moon.Framework.Objects.Models.Abstracts;

namespace Moon.Framework.Objects.Models.Components.Animations
{
	public class BasicAnimation : BasicComponent
	{
		private AnimationTicker _ticker;

		public bool Circled { get; set; }

		/// <summary>
		/// Length in seconds.
		/// </summary>
		public float Duration { get; set; } = 1;

		public float Time { get; protected set; }

		public float Speed { get; set; } = 1;

		public bool Executing { get; private set; }

		public void Start()
		{
			Time = 0;
			Executing = true;
			var scene = Owner?.Scene;
			if (scene != null)
			{
				_ticker = _ticker ?? new AnimationTicker(this);
				scene.AddUpdateObject(_ticker);
			}
		}

		public void Stop()
		{
			Executing = false;
			if (_ticker != null)
				Owner?.Scene?.RemoveUpdateObject(_ticker);
		}

		/// <summary>
		/// Advances the animation by <paramref name="time"/> seconds.
		/// </summary>
		public virtual void Advance(float time)
		{
			if (!Executing)
				return;
			Time += time * Speed;
			if (Time < Duration)
				return;
			if (Circled && Duration > 0)
			{
				Time %= Duration;
				return;
			}
			Time = Duration;
			Stop();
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
