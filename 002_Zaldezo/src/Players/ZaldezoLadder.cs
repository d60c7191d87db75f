/*
 * Handles the climbing and trigger states shared by the players. The ladder state turns off talk
 * animation, keeps the animation at normal speed only while there is a vertical offset, and hands
 * back to idle once the arc is no longer a ladder; ZaldezoLadderUp and ZaldezoLadderDown add
 * nothing to it. The two trigger states set LockMotions at every phase until their animation ends,
 * then switch to ZaldezoIdle.
 */
using System;
using Moon.Framework.Objects;
using Moon.Framework.Objects.Behaviors.States;
using Moon.Framework.Mathematics;
using Zaldezo.Common;

namespace Zaldezo.Players
{
	public class ZaldezoLadder : ZaldezoState
	{
		private float _scale;

		public override void StateActivated ()
		{
			base.StateActivated ();

			Controller.Behavior.AnimateTalk = false;
			// The scale captured here is restored on deactivation and whenever the wolf moves
			// vertically.
			_scale = GetAnimationScale ();
		}

		public override void StateDeactivated ()
		{
			base.StateDeactivated ();

			Controller.Behavior.AnimateTalk = true;
			SetAnimationScale (_scale);
		}

		public override void Update ()
		{
			base.Update ();
		}

		public override void AfterUpdate ()
		{
			base.AfterUpdate ();

			var velocity = Controller.Behavior.CurrentVelocity;

			// Any vertical offset plays the climb at the captured scale; no offset slows it to
			// 0.01, which holds the pose almost still.
			if (MathF.Abs (Controller.Behavior.OffsetY) > 0.00000001f) {
				SetAnimationScale (_scale);
			} else {
				SetAnimationScale (0.01f);
			}

			if (Controller.Behavior.ArcType != SceneGraphArcType.Ladder) {
				Controller.SetState<ZaldezoIdle> ();
			}
		}
	}

	public class ZaldezoLadderUp : ZaldezoLadder
	{
		
	}

	public class ZaldezoLadderDown : ZaldezoLadder
	{
		
	}

	/// <summary>
	/// LockMotions is set before base.StateActivated and again in BeforeUpdate and AfterUpdate, so
	/// it is true in each phase of every frame. AfterUpdate does not call the base method.
	/// </summary>
	public class ZaldezoEnableTrigger : ZaldezoState
	{
		public override void StateActivated ()
		{
			Controller.LockMotions = true;
			base.StateActivated ();
		}

		public override void BeforeUpdate ()
		{
			base.BeforeUpdate ();

			Controller.LockMotions = true;
		}

		public override void AfterUpdate ()
		{
			Controller.LockMotions = true;

			if (!IsAnimationExecuting ()) {
				Controller.SetState<ZaldezoIdle> ();
			}
		}
	}

	/// <summary>
	/// Behaves the same as ZaldezoEnableTrigger.
	/// </summary>
	public class ZaldezoDisableTrigger : ZaldezoState
	{
		public override void StateActivated ()
		{
			Controller.LockMotions = true;
			base.StateActivated ();
		}

		public override void BeforeUpdate ()
		{
			base.BeforeUpdate ();

			Controller.LockMotions = true;
		}

		public override void AfterUpdate ()
		{
			Controller.LockMotions = true;

			if (!IsAnimationExecuting ()) {
				Controller.SetState<ZaldezoIdle> ();
			}
		}
	}
}
