// Stand-in for the Moon engine's animation state: an animation (and a sound) that runs while the
// state is current, with hooks the controller calls each update.
using Moon.Framework.Objects.Models.Abstracts;
using Moon.Framework.Objects.Models.Components.Animations;

namespace Moon.Framework.Objects.Behaviors.States
{
	public abstract class AnimationStateBase
	{
		public string AnimationName { get; set; }

		public bool AnimationCircled { get; set; }

		public ISoundSource Sound { get; set; }

		public bool SoundLooped { get; set; }

		public SoundType SoundType { get; set; }

		public BasicAnimation Animation { get; set; }

		/// <summary>
		/// Hands the state its controller when it is added.
		/// </summary>
		public abstract void BindController(StateController controller);

		public virtual void StateActivated()
		{
			RestartAnimation();
			Sound?.Play(SoundLooped);
		}

		public virtual void StateDeactivated()
		{
			if (SoundLooped)
				Sound?.Stop();
		}

		public virtual void BeforeUpdate()
		{
		}

		public virtual void Update()
		{
		}

		public virtual void AfterUpdate()
		{
		}

		public void RestartAnimation()
		{
			if (Animation == null)
				return;
			Animation.Circled = AnimationCircled;
			Animation.Start();
		}

		public bool IsAnimationExecuting()
		{
			return Animation != null && Animation.Executing;
		}

		public float AnimationTime()
		{
			return Animation?.Time ?? 0;
		}

		public float AnimationDuration()
		{
			return Animation?.Duration ?? 0;
		}

		public float AnimationPercent()
		{
			var duration = AnimationDuration();
			return duration > 0 ? AnimationTime() / duration : 1;
		}
	}
}
