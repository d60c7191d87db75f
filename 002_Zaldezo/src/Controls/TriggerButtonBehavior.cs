/*
 * A pressure button that is on during each update while any player, box or owl is within
 * ActivationRadius. After the last presence it stays on for Options.Timer seconds, showing a
 * countdown text with a looping sound. While on, it ORs its Code into the shared ActualCode. When
 * IsEnabled(Inversed) differs from the last known target state, it raises events and updates the
 * target through the base camera focus; without a target, it raises events only when its own state
 * flips. One-off buttons stop sensing after their first activation.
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
using System;

namespace Zaldezo.Controls
{
	public class TriggerButtonBehavior : TriggerBehaviorBase
	{
		public static string BehaviorName = "Zaldezo.TriggerButtonBehavior";
		private TriggerController _triggerController;
		private ITriggerBehavior _objectBehaviorToActivate;
		private TextItem _timerTextItem;
		private ISoundSource _timerSound;

		private float _originTextScale;
		private float _originTextY;
		private float _timerTime;

		private int _timerValue;

		private bool _force;

		protected override StateController InstanciateStateController()
		{
			return _triggerController = new TriggerController(this, Options.Enabled);
		}

		/// <summary>
		/// With FocusOnDisable set, the camera also focuses when the target is being disabled.
		/// </summary>
		protected override bool FocusOnlyOnEnable()
		{
			return !Options.FocusOnDisable;
		}

		public bool IsAvaliable()
		{
			// A ForceExecute request makes exactly one availability check succeed and is then
			// cleared.
			if (_force)
			{
				_force = false;
				return true;
			}

			Vector p = Sender.AbsolutePosition;
			Vector dif;

			// Players are checked first, then boxes, then owls. Players leave WasTap alone, boxes
			// and owls set it, and only the first owl found in range is told to Finish.
			foreach (Vector pos in SceneGraphBehavior.PlayerPositions)
			{
				dif = pos - p;

				if (dif.GetLengthXY() < Options.InternalOptions.ActivationRadius)
				{
					return true;
				}
			}

			foreach (IBoxBehavior box in SceneGraphBehavior.Boxes)
			{
				dif = box.BoxPosition + box.Offset - p;

				if (dif.GetLengthXY() < Options.InternalOptions.ActivationRadius)
				{
					WasTap = true;
					return true;
				}
			}

			foreach (IOwl owl in SceneGraphBehavior.Owls)
			{
				dif = owl.GetPosition() - p;

				if (dif.GetLengthXY() < Options.InternalOptions.ActivationRadius)
				{
					WasTap = true;
					owl.Finish();
					return true;
				}
			}

			return false;
		}

		public override void Load(LoadArgs e)
		{
			base.Load(e);

			Options.UpdateFigure();

			CreateSounds();

			_timerTextItem = Options.InternalOptions.TimerText;

			if (Options.ObjectToActivate != null)
			{
				VisualObject obj = Scene.FindObjectByName(Options.ObjectToActivate);

				if (obj != null)
				{
					_objectBehaviorToActivate = obj.BehaviorInstance as ITriggerBehavior;
				}
				else
				{
					_objectBehaviorToActivate = null;
				}
			}

			if (_timerTextItem != null)
			{
				_originTextScale = _timerTextItem.ScaleX;
				_originTextY = _timerTextItem.PositionY;
				_timerTextItem.Visible = false;
			}

			_timerSound = SoundSourceFactory.CreateSoundSource(Options.InternalOptions.TimerSound);

			InitInversed(_objectBehaviorToActivate);

			VisualControl visualControl = Options.InternalOptions.Animator as VisualControl;

			if (visualControl != null)
			{
				visualControl.AllowUserInteractionsForParents();
				visualControl.DownHandler = DownHandler;
			}

			// Buttons with a code start with WasTap false, so the shared WasTap flag is set only
			// after an actual tap.
			if (Options.Code != ButtonsSymbolCode.None)
			{
				WasTap = false;
			}
		}

		private void DownHandler(VisualControl visualControl, MotionData motionData)
		{
			WasTap = true;

			if (SceneGraphBehavior.ActualPlayer is ZaldezoBehavior && SceneGraphBehavior.Zaldezo.FreeHands)
			{
				SceneGraphBehavior.ExitGameModeOnTap();
			}

			// If Zaldezo is carrying something, he puts the box down when he arrives at the button.
			if (SceneGraphBehavior.ActualPlayer is ZaldezoBehavior && !SceneGraphBehavior.Zaldezo.FreeHands)
			{
				SceneGraphBehavior.Zaldezo.SetFinishAction(delegate
				{
					SceneGraphBehavior.Zaldezo.PutBox();
				});
			}

			SceneGraphBehavior.ActualPlayer.MoveToPosition(Sender.AbsolutePosition, Vector.Empty);
		}

		public void StartTimer()
		{
			// The countdown starts slightly above Timer. Any value of at least 1e-8 counts as
			// running, and -1 marks it stopped.
			_timerTime = Options.Timer + 0.01f;
		}

		public void ForceExecute()
		{
			_force = true;
		}

		public void ResetExecuted()
		{
			Executed = false;
		}

		public override void Update(UpdateArgs e)
		{
			base.Update(e);
			UpdateTutorial(null, Vector.Empty, TutorialType.Tap);

			bool timerStarted = _timerTime >= 0.00000001f;

			if (timerStarted)
			{
				if (_timerTextItem != null)
				{
					if (_timerTime <= Options.Timer)
					{
						_timerTextItem.Visible = true;
						if (!_timerSound.IsPlaying)
						{
							_timerSound.Play(true);
						}
						// The number shown rounds up. For example, with Timer 3, a remaining time
						// of 2.51 shows 3 and a remaining time of 0.2 shows 1.
						int val = (int)MathF.Floor(_timerTime) + 1;

						// The rise-and-fade animation restarts only when the shown number changes,
						// not on every update.
						if (_timerValue != val)
						{
							_timerTextItem.Text = string.Format("<p align='center'>{0}</p>", val);
							_timerTextItem.PositionY = _originTextY;
							_timerTextItem.ColorA = 0f;

							_timerTextItem.ImmediateRiseTransformChanged();

							AnimationChain animChain1 = new AnimationChain();
							animChain1.Add<AlphaAnimation>(0.2f, Ease.Quadric, 1f);
							animChain1.Add<AlphaAnimation>(0.8f, Ease.Smooth, 0f);
							AnimationChain animChain2 = new AnimationChain();
							animChain2.Add<YAnimation>(0.2f, Ease.Quadric, _originTextY + 25);
							animChain2.Add<YAnimation>(0.8f, Ease.Smooth, _originTextY + 30);

							animChain1.Start(_timerTextItem);
							animChain2.Start(_timerTextItem);
                            
							_timerValue = val;
						}
					}
					else
					{
						_timerSound?.Stop();
						_timerTextItem.Visible = false;
					}
				}
			}
			else
			{
				_timerSound?.Stop();
				_timerTime = -1f;
				
				if (_timerTextItem != null)
				{
					_timerTextItem.Visible = false;
				}
			}
			// The time is reduced after the checks above. While the button is pressed, StartTimer
			// below resets it every update.
			_timerTime -= e.Time;

			// Once a one-off button has fired, sensing stops. While it stays enabled it keeps its
			// code bit set and leaves the timer idle state.
			if (Options.InternalOptions.ОneOff && Executed)
			{
				if (_triggerController.IsEnabled(Inversed))
				{
					if (Options.Code != ButtonsSymbolCode.None)
					{
						SceneGraphBehavior.SharedData.ActualCode |= Options.Code;
					}

					if (_triggerController.CurrentState is TriggerStateTimerIdle)
					{
						_triggerController.SetState<TriggerStateEnabledIdle>();
					}
				}
				return;
			}

			bool result = IsAvaliable();
			bool pressed = result;

			if (result)
			{
				StartTimer();
			}
			else if (timerStarted)
			{
				if (_triggerController.CurrentState is TriggerStateEnabledIdle)
				{
					_triggerController.SetState<TriggerStateTimerIdle>();
				}
				result = true;
			}
				
			if (result)
			{
				if (Options.Code != ButtonsSymbolCode.None)
				{
					SceneGraphBehavior.SharedData.ActualCode |= Options.Code;
					if (WasTap)
					{
						SceneGraphBehavior.SharedData.WasTap = true;
						WasTap = false;
					}
				}

				// Pressing again during the countdown returns the controller to enabled idle.
				if (pressed && _triggerController.CurrentState is TriggerStateTimerIdle)
				{
					_triggerController.SetState<TriggerStateEnabledIdle>();
				}
			}

			// changed is computed before the assignment below overwrites the controller state.
			bool changed = result != _triggerController.Enabled;
			_triggerController.Enabled = Options.Enabled = result;

			if (_triggerController.Enabled)
			{
				// Executed becomes true on any update that finds the button on, which is what
				// locks a one-off button.
				Executed = true;
			}

			if (_objectBehaviorToActivate != null)
			{
				bool objectEnabled = _triggerController.IsEnabled(Inversed);

				if (ObjectEnabled != objectEnabled)
				{
					ObjectEnabled = objectEnabled;
					RiseEvents(_triggerController.Enabled);

					PlayersMovement = false;

					SubmitTutorial(TutorialType.Tap);

					FocusOnObject(_objectBehaviorToActivate, delegate
					{
						_objectBehaviorToActivate.Enabled = objectEnabled;
						NotifyObjectActivated();
					}, delegate
					{
						PlayersMovement = true;
					}, true);
				}
			}
			else if (changed)
			{
				RiseEvents(_triggerController.Enabled);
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

		public int GetCodeIndex(ButtonsSymbolCode code)
		{
			// Only the four figure codes map to indexes 0 to 3. Any other code gives -1, which
			// makes MapFigures return Constants.EmptyMapFigures.
			switch (code)
			{
				case ButtonsSymbolCode.Figure0:
					return 0;
				case ButtonsSymbolCode.Figure1:
					return 1;
				case ButtonsSymbolCode.Figure2:
					return 2;
				case ButtonsSymbolCode.Figure3:
					return 3;
				default:
					return -1;
			}
		}

		public override int[] MapFigures()
		{
			int figure = GetCodeIndex(Options.Code);

			if (figure >= 0)
			{
				return new int[] { figure };
			}

			return Constants.EmptyMapFigures;
		}

		public override Vector[] MapFiguresOffset()
		{
			return new Vector[] { new Vector(0, -5) };
		}
	}
}
