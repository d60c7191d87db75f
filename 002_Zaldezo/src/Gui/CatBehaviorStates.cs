using Moon.Framework.Mathematics;
using Moon.Framework.Objects.Behaviors;

namespace Zaldezo.Gui
{
	/// <summary>
	/// Types the message glyph by glyph at the write velocity, with the voice and the typing sound;
	/// a tap shortens the typing to an instant. A changed message starts it again.
	/// </summary>
	public class CatShowTextBehaviorState : CatBehaviorState
	{
		private float _time;
		private string _text;

		public override void StateActivated()
		{
			base.StateActivated();
			_time = 0;
			_text = Controller.MessageText;
			Controller.TextDuration = Controller.TextVelocity > 0 ? _text.Length / Controller.TextVelocity : 0;
			Controller.Behavior.UpdateTextValue(_text);
			Controller.Behavior.UpdateTextObject(0);
			Controller.Behavior.Talk = true;
			Controller.PlayVoice();
			Controller.Behavior.PlayTextSound();
		}

		public override void StateDeactivated()
		{
			base.StateDeactivated();
			Controller.Behavior.StopTextSound();
			Controller.Behavior.Talk = false;
		}

		public override void Update()
		{
			if (TestDisappear())
				return;
			if (Controller.MessageText != _text)
			{
				StateActivated();
				return;
			}

			_time += Controller.Time;
			var share = Controller.TextDuration > 0 ? MathF.Saturate(_time / Controller.TextDuration) : 1;
			Controller.Behavior.UpdateTextObject((int) (_text.Length * 4 * share));
			if (share >= 1)
				Controller.SetState<CatIdleBehaviorState>();
		}
	}

	/// <summary>
	/// Shows the typed message; the script that sent it goes on once the voice has ended.
	/// </summary>
	public class CatIdleBehaviorState : CatBehaviorState
	{
		private string _text;

		public override void StateActivated()
		{
			base.StateActivated();
			_text = Controller.MessageText;
		}

		public override void Update()
		{
			if (TestDisappear())
				return;
			if (Controller.MessageText != _text)
			{
				Controller.SetState<CatShowTextBehaviorState>();
				return;
			}

			if (Controller.AsyncMessage != null && !Controller.IsVoicePlaying())
			{
				Controller.AsyncMessage.Finish();
				Controller.AsyncMessage = null;
			}
		}
	}

	/// <summary>
	/// Slides the cat down out of sight; a script still waiting on its message goes on.
	/// </summary>
	public class CatDisappearBehaviorState : CatBehaviorState
	{
		private AnimationChain _hide;

		public override void StateActivated()
		{
			base.StateActivated();
			Controller.StopVoice();
			Controller.AsyncMessage?.Finish();
			Controller.AsyncMessage = null;
			_hide = new AnimationChain()
				.Add<YAnimation>(Controller.DisappearDuration, Ease.SmoothQuadric, Controller.PositionInvisisbleY);
			_hide.Start(Controller.Behavior.Sender);
			Controller.Behavior.PlayHideSound();
		}

		public override void Update()
		{
			_hide.Update(Controller.Time);
			if (!_hide.IsExecuting)
				Controller.SetState<CatInvisibleBehaviorState>();
		}
	}

	/// <summary>
	/// Out of sight, until a message comes.
	/// </summary>
	public class CatInvisibleBehaviorState : CatBehaviorState
	{
		public override void StateActivated()
		{
			base.StateActivated();
			Controller.Behavior.Sender.PositionY = Controller.PositionInvisisbleY;
		}

		public override void Update()
		{
			TestAppear();
		}
	}
}
