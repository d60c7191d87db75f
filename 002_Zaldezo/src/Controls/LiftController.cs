/*
 * Drives a lift's animation through a small state machine. The idle and move states always exist;
 * lifts that are not manual also get three states that animate between disabled and enabled.
 * Entering idle stops emitting on the behavior, and entering move starts it. SetIdleState picks
 * the next state from Behavior.IsManual, Behavior.Enabled and the current state, and each
 * transition state hands off to the matching idle state once its animation stops.
 */
using Moon.Framework.Objects.Behaviors.States;
using Moon.Framework.Objects.Models.Scripting;

namespace Zaldezo.Controls
{
	public class LiftController : AnimationStateController<LiftBehaviorBase>
	{
		public LiftController(LiftBehaviorBase behavior)
			: base(behavior, false)
		{
			AddState<LiftStateIdle>(new LiftStateIdle
			{
				AnimationName = behavior.AnimatorOptions.Idle,
			});

			AddState<LiftStateMove>(new LiftStateMove
			{
				AnimationName = behavior.AnimatorOptions.Move,
			});


			// Manual lifts never get the disabled states, so the constructor and SetIdleState both
			// test IsManual before any disabled state could be requested.
			if (!Behavior.IsManual)
			{
				AddState<LiftStateDisabledIdle>(new LiftStateDisabledIdle
				{
					AnimationName = behavior.AnimatorOptions.DisabledIdle,
				});

				AddState<LiftStateDisabledToEnabled>(new LiftStateDisabledToEnabled
				{
					AnimationName = behavior.AnimatorOptions.DisabledToEnabled,
					Sound = SoundSourceFactory.CreateSoundSource(behavior.Options.InternalOptions.SoundEnabled),
					AnimationCircled = false,
					SoundLooped = false
				});

				AddState<LiftStateEnabledToDisabled>(new LiftStateEnabledToDisabled
				{
					AnimationName = behavior.AnimatorOptions.EnabledToDisabled,
					AnimationCircled = false
				});
			}

			// The starting state follows the behavior: manual or enabled lifts start idle, and all
			// others start in the disabled idle pose.
			if (Behavior.Enabled || Behavior.IsManual)
			{
				SetState<LiftStateIdle>();
			}
			else
			{
				SetState<LiftStateDisabledIdle>();
			}
		}

		public void SetIdleState()
		{
			if (Behavior.IsManual)
			{
				SetState<LiftStateIdle>();
				return;
			}

			// Only the two stable idle states start a transition, so a transition already in
			// progress, or the move state, is left alone. For example, Enabled true while in
			// DisabledIdle starts DisabledToEnabled, which then moves on to Idle.
			if (Behavior.Enabled)
			{
				if (CurrentState is LiftStateDisabledIdle)
				{
					SetState<LiftStateDisabledToEnabled>();
				}
			}
			else
			{
				if (CurrentState is LiftStateIdle)
				{
					SetState<LiftStateEnabledToDisabled>();
				}
			}
		}
	}

	public class LiftState : AnimationState<LiftController>
	{
	}

	public class LiftStateDisabledIdle : LiftState
	{
	}

	public class LiftStateDisabledToEnabled : LiftState
	{
		public override void Update()
		{
			base.Update();

			// base.Update runs first so the animation advances before this state polls whether it
			// has finished.
			if (!IsAnimationExecuting())
			{
				Controller.SetState<LiftStateIdle>();
			}
		}
	}

	public class LiftStateEnabledToDisabled : LiftState
	{
		public override void Update()
		{
			base.Update();

			if (!IsAnimationExecuting())
			{
				Controller.SetState<LiftStateDisabledIdle>();
			}
		}
	}

	public class LiftStateIdle : LiftState
	{
		public override void StateActivated()
		{
			base.StateActivated();

			Controller.Behavior.StopEmit();
		}
	}

	public class LiftStateMove : LiftState
	{
		public override void StateActivated()
		{
			base.StateActivated();

			Controller.Behavior.StartEmit();
		}
	}
}
