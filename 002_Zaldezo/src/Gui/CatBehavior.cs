/*
 * Drives the cat that shows text sent by scripts. Load creates the three sounds, finds the talk
 * animation in the skeleton, registers the five behavior states and starts in
 * CatInvisibleBehaviorState below the object's starting height. Each Update mirrors the cat and
 * its text according to Invesed, applies the talk animation, advances the behavior controller,
 * then polls the scene's event manager for script messages and routes them through ProcessMessage.
 * Display messages only hand text and voice to the controller; states such as
 * CatAppearBehaviorState call back into methods like PlayShowSound and UpdateTextValue. A one-shot
 * timer, rescheduled after each firing, triggers extra idle or talk animations.
 */
using System;
using Moon.Framework.Core;
using Moon.Framework.Objects;
using Moon.Framework.Objects.Models.Abstracts;
using Moon.Framework.Objects.Models.Entities;
using Moon.Framework.Objects.Models.Components;
using Moon.Framework.Platform.Spine;
using Moon.Framework.Platform;
using Moon.Framework.Objects.Models.Scripting;
using System.Xml.Serialization;
using Moon.Framework.Mathematics;
using Moon.Framework.Objects.Models.Scenes;
using Moon.Framework.Mathematics.Geometry;
using Moon.Framework.Utilities;
using Moon.Framework.Objects.Behaviors;
using Moon.Framework.Objects.Behaviors.States;






namespace Zaldezo.Gui
{
	public class CatBehavior :
		ZaldezoIndependentAnimatorBehaviorBase<CatSharedOptions, CatInternalOptions, CatAnimatorOptions>,
		IMotionBehavior
	{

		public bool Talk { get; set; }

		public bool Invesed { get; set; }

		/// <summary>
		/// Behavior state machine for appearing, showing text, idling, disappearing and staying
		/// invisible. It is separate from _controller, which drives the skeleton's animation
		/// states.
		/// </summary>
		private readonly CatBehaviorController _behaviorController = new CatBehaviorController ();

		/// <summary>
		/// Set by InstanciateStateController, so it is rebuilt whenever the state controller is
		/// re-created for a new skin.
		/// </summary>
		private CatController _controller;

		/// <summary>
		/// Skin name passed to CatController; it stays empty until a skin message sets it.
		/// </summary>
		private string _skin = "";

		private Skeleton _skeleton;

		private ISpineAnimation _talkAnimation;

		private ISpineAnimationState _talkState;

		private ISoundSource _soundShow;

		private ISoundSource _soundHide;

		private ISoundSource _soundText;

		/// <summary>
		/// The text's ScaleX captured at Load, so mirroring can negate this stored value instead of
		/// flipping the current one each frame.
		/// </summary>
		private float _originTextScale;

		/// <summary>
		/// Null means no extra-idle timer is pending. Update starts one, and ExtraIdleHandler sets
		/// the field back to null so the next one gets scheduled.
		/// </summary>
		private Timer _extraIdleTimer = null;

		private float[] _alphaMap;

		/// <summary>
		/// Text bounds captured at Load; they are the reference height UpdateTextValue compares new
		/// text against.
		/// </summary>
		private Bounds _textBounds;

		private float _textY;

		/// <summary>
		/// Passes the current _skin to the animator controller. The skin message changes _skin and
		/// then calls ReinstanciateStateController.
		/// </summary>
		protected override StateController InstanciateStateController ()
		{
			return _controller = new CatController (this, _skin, false);
		}

		/// <summary>
		/// Layers the talk animation onto the skeleton each frame. While talking, the talk state
		/// advances by e.Time and is applied. Otherwise the animation is set again and applied at
		/// time zero, holding its first frame. Nothing happens if there is no skeleton or no talk
		/// state.
		/// </summary>
		private void UpdateTalk (UpdateArgs e)
		{
			if (_skeleton == null)
			{
				return;
			}

			if (_talkState == null)
			{
				return;
			}

			bool talk = Talk;

			// When a voice clip is set it overrides Talk, so the talk animation runs exactly while
			// that clip is playing.
			if (_behaviorController.HasVoice ())
			{
				talk = _behaviorController.IsVoicePlaying ();
			}

			if (talk)
			{
				_talkState.Update (e.Time);
				_talkState.Apply (_skeleton.GetSpineSkeleton ());
			}
			else
			{
				_talkState.SetAnimation (_talkAnimation, true, false);
				_talkState.Update (0);
				_talkState.Apply (_skeleton.GetSpineSkeleton ());
			}
		}

		/// <summary>
		/// _talkState stays null when the animator is not a Skeleton or has no AnimationTalk
		/// animation, which turns UpdateTalk into a no-op.
		/// </summary>
		private void LoadSkeletonData ()
		{
			if (AnimatorOptions != null)
			{
				_skeleton = Options.InternalOptions.Animator as Skeleton;

				if (_skeleton != null)
				{
					_talkAnimation = _skeleton.GetData ().Find (AnimatorOptions.AnimationTalk);

					if (_talkAnimation != null)
					{
						_talkState = _skeleton.GetData ().StateData.CreateState ();
						_talkState.SetAnimation (_talkAnimation, true, false);
					}
				}
			}
		}

		public void PlayShowSound ()
		{
			_soundShow.Play (false);
		}

		public void PlayHideSound ()
		{
			_soundHide.Play (false);
		}

		public void PlayTextSound ()
		{
			// Looped, unlike the show and hide sounds, so it keeps playing until StopTextSound is
			// called.
			_soundText.Play (true);
		}

		public void StopTextSound ()
		{
			_soundText.Stop ();
		}

		public override void Load (LoadArgs e)
		{
			base.Load (e);

			_originTextScale = Options.InternalOptions.Text.ScaleX;
			_soundShow = SoundSourceFactory.CreateSoundSource (Options.InternalOptions.SoundShow);
			_soundHide = SoundSourceFactory.CreateSoundSource (Options.InternalOptions.SoundHide);
			_soundText = SoundSourceFactory.CreateSoundSource (Options.InternalOptions.SoundText);
			LoadSkeletonData ();

			_behaviorController.AddState<CatAppearBehaviorState> ();
			_behaviorController.AddState<CatDisappearBehaviorState> ();
			_behaviorController.AddState<CatInvisibleBehaviorState> ();
			_behaviorController.AddState<CatIdleBehaviorState> ();
			_behaviorController.AddState<CatShowTextBehaviorState> ();

			_behaviorController.Behavior = this;
			// The object's position at load is the visible Y, and the hidden Y lies
			// DisappearDistance below it: a start of 300 with distance 120 gives 180.
			_behaviorController.PositionVisibleY = Sender.PositionY;
			_behaviorController.PositionInvisisbleY = _behaviorController.PositionVisibleY - Options.InternalOptions.DisappearDistance;
			// The cat starts hidden and appears only once a display message supplies text.
			_behaviorController.SetState<CatInvisibleBehaviorState> ();

			var text = Options.InternalOptions.Text;
			if (text != null)
			{
				// Copied once here so later changes to the text's bounds leave the reference size
				// untouched.
				var bounds = GetTextBounds ();
				_textBounds = new Bounds (bounds.Min, bounds.Max);
				_textY = text.PositionY;
			}

		}

		private void DownHandler (VisualControl visualControl, MotionData motionData)
		{
			_behaviorController.TextDuration = 0.001f;
			_behaviorController.DownHandler ();
		}

		/// <summary>
		/// Handles the cat's script messages by name. It returns true only for the display message,
		/// whether or not it was valid. Update uses that result to keep async display messages in
		/// AsyncMessage. Skin and hide messages finish their async messages at once instead.
		/// </summary>
		public bool ProcessMessage (IEventDataScriptMessage message)
		{
			if (message != null)
			{
				if (message.EventMessage == "ScriptMessageInverseEruditeCat")
				{
					Invesed = true;
				}

				if (message.EventMessage == "ScriptMessageSetEruditeCatSkin")
				{
					// The first parameter is the skin name; a non-string value becomes an empty
					// skin.
					_skin = (message.EventParameters as object[]) [0] as string;

					if (_skin == null)
					{
						_skin = string.Empty;
					}

					ReinstanciateStateController ();

					var asyncMessage = message as IEventDataScriptAsyncMessage;
					if (asyncMessage != null)
					{
						asyncMessage.Finish ();
					}


				}


				if (message.EventMessage == "ScriptMessageDisplayEruditeCat")
				{
					if (ValidateDisplayCatMessage (message))
					{
						var text = (message.EventParameters as object[]) [0] as string;
						// The voice is an optional second parameter. An optional third bool
						// parameter sets Invesed; without it, every display message resets Invesed
						// to false.
						var voice = (message.EventParameters as object[]).Length > 1 ? (message.EventParameters as object[]) [1] as SoundComponent : null;
						Invesed = false;

						if ((message.EventParameters as object[]).Length > 2 && (message.EventParameters as object[]) [2] is bool)
						{
							Invesed =(bool) (message.EventParameters as object[]) [2];
						}

						// This only stores text and voice; states react to the non-null
						// MessageText on later updates, for example through TestAppear.
						_behaviorController.UpdateMessage (text, voice);
						Options.InternalOptions.OnShow?.Rise (Sender);
					}

					return true;
				}

				if (message.EventMessage == "ScriptMessageHideEruditeCat")
				{
					// Text is cleared after forcing the disappear state, so TestAppear does not
					// show the cat again until a new display message arrives.
					_behaviorController.SetState<CatDisappearBehaviorState> ();
					_behaviorController.UpdateMessage (null, null);
					var asyncMessage = message as IEventDataScriptAsyncMessage;
					if (asyncMessage != null)
					{
						asyncMessage.Finish ();
					}

					Options.InternalOptions.OnHide?.Rise (Sender);
					return false;
				}
			}

			return false;
		}

		public override void Update (UpdateArgs e)
		{
			base.Update (e);


			if (_extraIdleTimer == null)
			{
				// Only one timer is pending at a time; its delay is drawn at random between 3 and
				// 6.
				_extraIdleTimer = Timer.StartTimer (Scene, ExtraIdleHandler, MathF.Random (3, 6));
			}

			// Scale is reapplied every frame, so a change to Invesed takes effect on the next
			// update.
			if (Invesed)
			{
				Sender.ScaleX = -1;
				Options.InternalOptions.Text.ScaleX = -_originTextScale;
			}
			else
			{
				Sender.ScaleX = 1;
				Options.InternalOptions.Text.ScaleX = _originTextScale;
			}

			UpdateTalk (e);

			// Time must be set before Update because states read Controller.Time during it.
			_behaviorController.Time = e.Time;
			_behaviorController.Update ();

			// Plain and async script messages are polled separately, so at most one of each is
			// handled per update.
			var contextMessage = Package.CurrentScene.BehaviorEventsManager.ListenEvent<EventDataScriptMessage> (this);

			if (contextMessage != null)
			{
				ProcessMessage (contextMessage);

			}

			var contextAsyncMessage = Package.CurrentScene.BehaviorEventsManager.ListenEvent<EventDataScriptAsyncMessage> (this);

			if (contextAsyncMessage != null)
			{
				if (ProcessMessage (contextAsyncMessage))
				{
					_behaviorController.AsyncMessage = contextAsyncMessage;

				}

			}

			Sender.ImmediateRiseTransformChanged ();



		}

		/// <summary>
		/// While Talk is set, one of two extra talk states is picked with even odds and entered
		/// only if the current skin's controller has it. Otherwise CatStateExtraIdle is entered.
		/// Clearing the timer lets Update schedule the next one.
		/// </summary>
		private void ExtraIdleHandler (object sender, EventArgs eventArgs)
		{
			if (Talk)
			{

				if (MathF.Random (0, 1) > 0.5f)
				{
					if (_controller.HasState<CatStateExtraTalk0> ())
					{
						_controller.SetState<CatStateExtraTalk0> ();

					}

				}
				else
				{
					if (_controller.HasState<CatStateExtraTalk1> ())
					{
						_controller.SetState<CatStateExtraTalk1> ();
					}
				}

			}
			else
			{
				_controller.SetState<CatStateExtraIdle> (0);
			}

			_extraIdleTimer = null;
		}

		/// <summary>
		/// The display message needs an object[] parameter array with at least one element.
		/// Anything else is logged as an error and rejected.
		/// </summary>
		private bool ValidateDisplayCatMessage (IEventDataScriptMessage message)
		{
			bool retval = true;

			if ((message.EventParameters as object[]) == null)
			{
				retval = false;
			}
			else
			{

				if ((message.EventParameters as object[]).Length < 1)
				{
					retval = false;
				}

			}

			if (!retval)
			{
				Log.Instance.Error (string.Format ("game message {0} must containt 1 string parameter", "ScriptMessageDisplayEruditeCat"));
				return false;
			}

			return true;
		}

		public Bounds GetTextBounds ()
		{


			var text = Options.InternalOptions.Text;

			if (text == null)
			{
				return null;
			}

			// Font bounds are mapped through the text's full transform, so the result includes the
			// text item's scale and position.
			return text.GetFullTransform ().TransformBounds (text.GetFontString ().Bounds);
		}

		/// <summary>
		/// Wraps the value in a centered paragraph and resets the alpha map. It then moves the text
		/// by half of how much taller it got than at Load. For example, bounds 40 units taller add
		/// 20 to PositionY relative to the loaded position.
		/// </summary>
		public void UpdateTextValue (string value)
		{
			var text = Options.InternalOptions.Text;

			if (text == null)
			{
				return;
			}

			_alphaMap = new float[text.Text.Length];
			text.SetAlphaMap (_alphaMap);
			text.Text = "<p align='center'>" + value + "</p>";

			var offset = GetTextBounds ().GetSize ().Y - _textBounds.GetSize ().Y;

			text.PositionY = _textY + offset / 2;
			text.ImmediateRiseTransformChanged ();
		}

		public void UpdateTextObject (int count)
		{
			var text = Options.InternalOptions.Text;

			if (text == null)
			{
				return;
			}

			// Four alpha entries per character of the current Text, including markup. The first
			// count entries become 1 and the rest stay 0. With 10 characters and count 50, the map
			// has 40 entries and count is clamped to 40.
			_alphaMap = new float[text.Text.Length * 4];

			if (count > _alphaMap.Length)
			{
				count = _alphaMap.Length;

			}

			for (int i = 0; i < count; i++)
			{
				_alphaMap [i] = 1;
			}

			text.SetAlphaMap (_alphaMap);
			text.ImmediateRiseTransformChanged ();
		}

		/// <summary>
		/// Any press on the cat is forwarded as a tap to the active behavior state.
		/// </summary>
		public void Motion (MotionArgs e)
		{
			if (e.MotionInfo.Type == MotionType.Down)
			{
				DownHandler (null, default (MotionData));
			}
		}

		/// <summary>
		/// Lets callers check whether the looping text sound is still running.
		/// </summary>
		public bool TextSoundPlaying ()
		{
			return _soundText.IsPlaying;
		}


	}
}
