/*
 * A tap-operated switch that toggles its controller and passes the result on to a target object
 * found by name. Load resolves the target, hooks the tap handler and records whether the trigger
 * and the target start out of step (Inversed). A tap sends Zaldezo to one end of the divide edge
 * with ChangeTrigger as his finish action. ChangeTrigger checks free hands, the one-off rule and
 * range before toggling. RemoteChangeTrigger toggles the same way for scripts, and each Update
 * re-syncs the trigger with targets that can reset it.
 */
using Zaldezo.Misc;
using Zaldezo.Players;
using Moon.Framework.Mathematics;
using Moon.Framework.Mathematics.Geometry;
using Moon.Framework.Objects;
using Moon.Framework.Objects.Behaviors;
using Moon.Framework.Objects.Behaviors.CameraController;
using Moon.Framework.Objects.Behaviors.States;
using Moon.Framework.Objects.Models.Abstracts;
using Moon.Framework.Objects.Models.Entities;
using Moon.Framework.Objects.Models.Scenes;
using Moon.Framework.Objects.Models.Scripting;
using Moon.Framework.Script;

namespace Zaldezo.Controls
{
	public class TriggerBehavior : TriggerBehaviorBase
	{
		private TriggerController _triggerController;
		private ITriggerBehavior _objectBehaviorToActivate;

		protected override StateController InstanciateStateController()
		{
			// The created controller is kept in a field because every other member here reads
			// _triggerController.
			return _triggerController = new TriggerController(this, Options.Enabled);
		}

		public bool IsAvaliable()
		{
			// The trigger is usable only while resting in the disabled or enabled idle state. Any
			// other controller state returns false whatever the distance.
			if (!(_triggerController.CurrentState is TriggerStateDisabledIdle) &&
				!(_triggerController.CurrentState is TriggerStateEnabledIdle))
			{
				return false;
			}

			// GetLengthXY measures the horizontal distance only. The comparison is strict, so a
			// player exactly at ActivationRadius is out of range.
			return (SceneGraphBehavior.CurrentPlayerPosition - Sender.AbsolutePosition).GetLengthXY() < Options.InternalOptions.ActivationRadius;
		}

		/// <summary>
		/// Only a target that implements ITriggerCallback with ResetTrigger set pushes its state
		/// back. When the target's Enabled differs from the last known ObjectEnabled, the
		/// controller is flipped if its IsEnabled(Inversed) no longer matches.
		/// </summary>
		protected void UpdateTriggerCallback()
		{
			if (_objectBehaviorToActivate == null)
			{
				return;
			}

			ITriggerCallback callback = _objectBehaviorToActivate as ITriggerCallback;
			if (callback == null)
			{
				return;
			}

			if (!callback.ResetTrigger)
			{
				return;
			}

			if (ObjectEnabled != _objectBehaviorToActivate.Enabled)
			{
				ObjectEnabled = _objectBehaviorToActivate.Enabled;
				if (_triggerController.IsEnabled(Inversed) != ObjectEnabled)
				{
					_triggerController.Enabled = !_triggerController.Enabled;
				}
			}
		}

		public override void Update(UpdateArgs e)
		{
			base.Update(e);

			UpdateTutorial(SceneGraphBehavior.Zaldezo, Vector.Empty, TutorialType.Tap);

			UpdateTriggerCallback();
		}

		public override void Load(LoadArgs e)
		{
			base.Load(e);

			Options.UpdateFigure();

			CreateSounds();

			// When ObjectToActivate is null, the target field is left as it was.
			if (Options.ObjectToActivate != null)
			{
				VisualObject obj = Scene.FindObjectByName(Options.ObjectToActivate);

				if (obj != null)
				{
					// An object whose behavior is not an ITriggerBehavior yields null, leaving the
					// trigger without a target.
					_objectBehaviorToActivate = obj.BehaviorInstance as ITriggerBehavior;
				}
				else
				{
					_objectBehaviorToActivate = null;
				}
			}

			VisualControl visualControl = Options.InternalOptions.Animator as VisualControl;

			if (visualControl != null)
			{
				visualControl.AllowUserInteractionsForParents();
				visualControl.DownHandler = DownHandler;
			}

			// This must come after the target lookup, because InitInversed reads the resolved
			// target.
			InitInversed(_objectBehaviorToActivate);
		}

		/// <summary>
		/// Script-driven toggle. IsExecuting is set only while a focus runs and is cleared by the
		/// focus completion callback, which also restores player movement.
		/// </summary>
		public ScriptCommandState RemoteChangeTrigger()
		{
			ScriptCommandState state = new ScriptCommandState { IsExecuting = false };

			// The chained assignment keeps Options.Enabled equal to the controller's state after
			// the flip.
			_triggerController.Enabled = Options.Enabled = !_triggerController.Enabled;

			if (_objectBehaviorToActivate != null)
			{
				bool objectEnabled = _triggerController.IsEnabled(Inversed);

				if (ObjectEnabled != objectEnabled)
				{
					ObjectEnabled = objectEnabled;

					PlayersMovement = false;
					state.IsExecuting = true;

					// Passing false leaves CameraFocused untouched, so a script toggle does not
					// use up a FocusOnce focus. If no focus starts, FocusOnObject runs both
					// callbacks at once, and IsExecuting is already false when the state is
					// returned.
					FocusOnObject(_objectBehaviorToActivate, delegate
					{
						_objectBehaviorToActivate.Enabled = objectEnabled;
					}, delegate
					{
						PlayersMovement = true;
						state.IsExecuting = false;
					}, false);
				}
			}

			return state;
		}

		public void ChangeTrigger()
		{
			if (!SceneGraphBehavior.Zaldezo.FreeHands)
			{
				return;
			}

			// A one-off trigger ignores every call after its first successful toggle.
			if (Options.InternalOptions.ОneOff && Executed)
			{
				return;
			}

			if (IsAvaliable())
			{
				// Executed is set before the toggle, so the one-off check above blocks any later
				// call.
				Executed = true;

				_triggerController.Enabled = Options.Enabled = !_triggerController.Enabled;
				SceneGraphBehavior.Zaldezo.TurnRight();
				SceneGraphBehavior.Zaldezo.TerminatePath();

				if (_triggerController.Enabled)
				{
					SceneGraphBehavior.Zaldezo.SetState<ZaldezoEnableTrigger>();
				}
				else
				{
					SceneGraphBehavior.Zaldezo.SetState<ZaldezoDisableTrigger>();
				}

				if (_objectBehaviorToActivate != null)
				{
					bool objectEnabled = _triggerController.IsEnabled(Inversed);

					if (ObjectEnabled != objectEnabled)
					{
						// Sounds and events fire only when the target's enabled state is actually
						// going to change.
						RiseEvents(_triggerController.Enabled);

						PlayersMovement = false;

						FocusOnObject(_objectBehaviorToActivate, delegate
						{
							// Unlike RemoteChangeTrigger, ObjectEnabled is updated inside the
							// focus callback, so it changes only when the target does.
							ObjectEnabled = objectEnabled;
							_objectBehaviorToActivate.Enabled = objectEnabled;
							NotifyObjectActivated();
						}, delegate
						{
							PlayersMovement = true;
						}, true);
					}
				}
			}
		}

		/// <summary>
		/// Zaldezo walks to whichever end of the divide edge has the smaller x, and toggles on arrival
		/// through the finish action. Any other player just walks onto the trigger.
		/// </summary>
		private void DownHandler(VisualControl visualControl, MotionData motionData)
		{
			WasTap = true;

			if (SceneGraphBehavior.ActualPlayer is ZaldezoBehavior)
			{
				SceneGraphBehavior.ExitGameModeOnTap();

				SceneGraphBehavior.Zaldezo.SetFinishAction(ChangeTrigger);

				Edge divideEdge = Options.GetDivideEdge();

				Vector pos;

				// The end with the smaller x is chosen. For example, A=(10,0) and B=(40,0) gives
				// A; equal x values give B.
				if (divideEdge.A.x < divideEdge.B.x)
				{
					pos = divideEdge.A;
				}
				else
				{
					pos = divideEdge.B;
				}

				SceneGraphBehavior.Zaldezo.MoveToPosition(pos, new Vector(50, 50));

				SubmitTutorial(TutorialType.Tap);
			}
			else
			{
				// Other players get no finish action, so walking there does not toggle the trigger
				// from this handler.
				SceneGraphBehavior.ActualPlayer.MoveToPosition(Sender.AbsolutePosition, Vector.Empty);
			}
		}

		public override TriggerController GetController()
		{
			return _triggerController;
		}

		public override void Refresh()
		{
			InitInversed(_objectBehaviorToActivate);
		}
	}
}
