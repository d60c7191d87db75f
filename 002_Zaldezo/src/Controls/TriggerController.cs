using Moon.Framework.Objects.Behaviors.States;

namespace Zaldezo.Controls
{
	/// <summary>
	/// A trigger's state: off, on, or on and counting down after a button's release. Enabled is the
	/// trigger's own switch; IsEnabled maps it onto the object it drives, inverted when the two
	/// disagreed at load.
	/// </summary>
	public class TriggerController : AnimationStateController<TriggerBehaviorBase>
	{
		private bool _enabled;

		public TriggerController(TriggerBehaviorBase behavior, bool enabled)
			: base(behavior, false)
		{
			var animator = behavior.AnimatorOptions;
			AddState(new TriggerStateDisabledIdle { AnimationName = animator?.DisabledIdle, AnimationCircled = true });
			AddState(new TriggerStateEnabledIdle { AnimationName = animator?.EnabledIdle, AnimationCircled = true });
			AddState(new TriggerStateTimerIdle { AnimationName = animator?.TimerIdle, AnimationCircled = true });
			_enabled = enabled;
			SetIdleState();
		}

		/// <summary>
		/// The trigger is on. A change puts the trigger in the idle state of its new side; setting
		/// the same value keeps the state (a button counting down stays so).
		/// </summary>
		public new bool Enabled
		{
			get { return _enabled; }
			set
			{
				if (_enabled == value)
					return;
				_enabled = value;
				SetIdleState();
			}
		}

		/// <summary>
		/// Whether the driven object is to be on.
		/// </summary>
		public bool IsEnabled(bool inversed)
		{
			return inversed ? !_enabled : _enabled;
		}

		private void SetIdleState()
		{
			if (_enabled)
				SetState<TriggerStateEnabledIdle>();
			else
				SetState<TriggerStateDisabledIdle>();
		}
	}

	public class TriggerState : AnimationState<TriggerController>
	{
	}

	public class TriggerStateDisabledIdle : TriggerState
	{
	}

	public class TriggerStateEnabledIdle : TriggerState
	{
	}

	public class TriggerStateTimerIdle : TriggerState
	{
	}
}
