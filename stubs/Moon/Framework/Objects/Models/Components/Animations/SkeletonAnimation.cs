// Stand-in for the Moon engine's skeleton animation: its time can be set and a frame applied; its
// events (name at a time) are raised on the skeleton as the animation passes them.
using System.Collections.Generic;
using Moon.Framework.Objects.Models.Entities;
using Moon.Framework.Platform.Spine;

namespace Moon.Framework.Objects.Models.Components.Animations
{
	public class SkeletonAnimation : BasicAnimation, ISpineAnimation
	{
		private float _lastTime;

		public bool SetupBonesOnStartupPose { get; set; }

		public bool SetupSlotsOnStartupPose { get; set; }

		public List<KeyValuePair<float, string>> Events { get; } = new List<KeyValuePair<float, string>>();

		public void AnimationSetTime(float time)
		{
			Time = time;
			_lastTime = time;
		}

		public void ApplyFrame(float time)
		{
			AnimationSetTime(time);
		}

		protected override void OnStart()
		{
			_lastTime = -1;
		}

		protected override void Apply()
		{
			var skeleton = Owner as Skeleton;
			foreach (var e in Events)
			{
				var passed = Time >= _lastTime ? e.Key > _lastTime && e.Key <= Time : e.Key > _lastTime || e.Key <= Time;
				if (passed)
					skeleton?.RiseAnimationEvent(e.Value);
			}
			_lastTime = Time;
		}
	}
}
