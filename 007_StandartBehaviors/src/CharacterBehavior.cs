/*
 * Drives a skeleton character from gestures and physics. Gesture sets the horizontal speed and
 * jumps only while the ground sensor is active. Update mirrors the sprite to face the direction of
 * travel and switches to the fly_down, fly_up, walk or idle animation from the velocity and the
 * sensor. Load must run first, because it finds the animations and sensor that the other methods
 * use.
 */
using System;
using Moon.Framework.FarseerPhysics.Dynamics;
using Moon.Framework.Mathematics;
using Moon.Framework.Objects;
using Moon.Framework.Objects.Models.Abstracts;
using Moon.Framework.Objects.Models.Components.Animations;
using Moon.Framework.Objects.Models.Components.Physics;
using Moon.Framework.Objects.Models.Entities;
using Moon.Framework.Objects.Models.Scenes;
using Moon.Framework.Objects.Models.Scripting;

namespace StandartBehaviors
{
	[Moon.Framework.Core.GenerateBooster]
	public class CharacterBehavior : Behavior<Skeleton>, IUpdateBehavior,ILoadBehavior, IGesturesBehavior
	{
		private SkeletonAnimation _walk;
		private SkeletonAnimation _idle;
		private SkeletonAnimation _flyDown;
		private SkeletonAnimation _flyUp;
		private SkeletonAnimation _actual;
		private Sensor _ground;

		/// <summary>
		/// Keeps the absolute load-time ScaleX, so flipping only changes the sign. A start ScaleX
		/// of -2 gives 2 here, and then ±2 when flipped.
		/// </summary>
		private float _startScale;

		public void Load(LoadArgs e)
		{
			_walk = Sender.FindComponent<SkeletonAnimation>("walk");
			_walk.Circled = true;
			_idle = Sender.FindComponent<SkeletonAnimation>("idle");
			_idle.Circled = true;
			_flyDown = Sender.FindComponent<SkeletonAnimation>("fly_down");
			_flyDown.Circled = true;
			_flyUp = Sender.FindComponent<SkeletonAnimation>("fly_up");
			_flyUp.Circled = true;

			_ground = Sender.FindComponent<Sensor>("ShumadanSensorGround");
			_actual = _idle;
			_startScale = MathF.Abs(Sender.ScaleX);
		}

		/// <summary>
		/// Skipping the animation that is already running stops it from restarting from time 0 on
		/// every frame.
		/// </summary>
		public void StartAnimation(SkeletonAnimation animation)
		{
			if (animation == _actual)
			{
				return;
			}
			_actual?.Stop();
			_actual = animation;
			_actual?.Start(0f);
		}

		public void Update(UpdateArgs e)
		{
			// Speeds within 0.1 of zero count as standing. With velocity -0.5 the character walks
			// and ScaleX becomes -_startScale, so it faces left.
			bool walk = MathF.Abs(Sender.PhisicalBody.LinearVelocityX) > 0.1f;
			if (walk)
			{
				
				if (Sender.PhisicalBody.LinearVelocityX < 0)
				{
					Sender.ScaleX = -_startScale;
				}
				else
				{
					Sender.ScaleX = _startScale;
				}
			}
			if (!_ground.IsActive)
			{
				// Only a fall faster than 5 downward shows fly_down. While airborne, a Y velocity
				// of -3 still shows fly_up.
				if (Sender.PhisicalBody.LinearVelocityY < -5)
				{
					StartAnimation(_flyDown);
				}
				else
				{
					StartAnimation(_flyUp);
				}
				
			}
			else if (walk)
			{
				StartAnimation(_walk);
			}
			else
			{
				StartAnimation(_idle);
			}
		}

		public void Gesture(GestureArgs e)
		{
			// If both RIGHT and LEFT are present, RIGHT wins. When there is no horizontal gesture,
			// the horizontal speed is set to zero.
			if (e.Contains(Gestures.RIGHT))
			{
				Sender.PhisicalBody.LinearVelocityX = 1;
			}
			else if (e.Contains(Gestures.LEFT))
			{
				Sender.PhisicalBody.LinearVelocityX = -1;
			}
			else
			{
				Sender.PhisicalBody.LinearVelocityX = 0;
			}

			if (e.Contains(Gestures.UP) && _ground.IsActive)
			{
				Sender.PhisicalBody.LinearVelocityY = 4;
			}
		}
	}
}
