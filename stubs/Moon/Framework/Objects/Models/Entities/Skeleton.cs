// Stand-in for the Moon engine's skeleton object: its animations are components, its bones are
// named points, and its animations' events are raised as they are passed.
using System;
using System.Collections.Generic;
using System.Linq;
using Moon.Framework.Mathematics;
using Moon.Framework.Objects.Adapters;
using Moon.Framework.Objects.Models.Abstracts;
using Moon.Framework.Objects.Models.Components.Animations;
using Moon.Framework.Platform.Spine;

namespace Moon.Framework.Objects.Models.Entities
{
	public class Skeleton : VisualObject
	{
		public EventHandler<AnimationEventArgs> AnimationEventFired;

		public Dictionary<string, Vector> Bones { get; } = new Dictionary<string, Vector>();

		public bool SetupSlotsToStartapPose { get; private set; }

		public bool StaticBounds { get; private set; }

		public void RiseAnimationEvent(string name)
		{
			AnimationEventFired?.Invoke(this, new AnimationEventArgs { EventName = name });
		}

		/// <summary>
		/// The bone's absolute position (the skeleton's when there is no such bone).
		/// </summary>
		public Vector GetBonePosition(string name, int offset)
		{
			return GetFullTransform().Transform(Bones.TryGetValue(name, out var bone) ? bone : Vector.Empty);
		}

		/// <summary>
		/// Starts the skeleton's "Idle" animation, if it has one.
		/// </summary>
		public void StartIdle()
		{
			Components.OfType<SkeletonAnimation>().FirstOrDefault(a => a.Name == "Idle")?.Start();
		}

		public void SetSetupSlotsToStartapPose(bool value)
		{
			SetupSlotsToStartapPose = value;
		}

		public void SetStaticBounds(bool value)
		{
			StaticBounds = value;
		}

		public SkeletonData GetData()
		{
			return new SkeletonData(this);
		}

		public Skeleton GetSpineSkeleton()
		{
			return this;
		}

		public class SkeletonData
		{
			private readonly Skeleton _skeleton;

			public SkeletonData(Skeleton skeleton)
			{
				_skeleton = skeleton;
			}

			public SkeletonData StateData => this;

			public ISpineAnimation Find(string name)
			{
				return _skeleton.Components.OfType<SkeletonAnimation>().FirstOrDefault(a => a.Name == name);
			}

			public ISpineAnimationState CreateState()
			{
				return new AnimationState();
			}
		}

		/// <summary>
		/// A second track of animation mixed over the skeleton: its animation and time.
		/// </summary>
		public class AnimationState : ISpineAnimationState
		{
			public ISpineAnimation Animation { get; private set; }

			public bool Loop { get; private set; }

			public float Time { get; private set; }

			public void SetAnimation(ISpineAnimation animation, bool loop, bool reset)
			{
				Animation = animation;
				Loop = loop;
				Time = 0;
			}

			public void Update(float time)
			{
				Time += time;
			}

			public void Apply(object skeleton)
			{
			}
		}
	}
}
