/*
 * Shared state for the cat's behavior states. CatBehavior writes the frame time, message text and
 * voice into it, and its timing properties read from the behavior's options. The states read these
 * values and switch between each other through it. It also handles voice playback, keeping played
 * voices in a stack so that a new or stopped voice silences all earlier ones.
 */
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
using System.Collections.Generic;
using Moon.Framework.Mathematics.Geometry;
using Moon.Framework.Utilities;
using Moon.Framework.Objects.Behaviors.States;





namespace Zaldezo.Gui
{
	public class CatBehaviorController :
		StateController
	{

		public float Time;

		/// <summary>
		/// Null means the cat should be hidden: states go to disappearing on null and to appearing
		/// on non-null.
		/// </summary>
		public string MessageText;

		public SoundComponent Voice;

		public CatBehavior Behavior;

		public float AppearDuration
		{
			get { return Behavior.Options.InternalOptions.AppearDuration; }
		}

		public float DisappearDuration
		{
			get { return Behavior.Options.InternalOptions.DisappearDuration; }
		}

		public float PositionVisibleY
		{
			get;
			set;
		}

		public float PositionInvisisbleY { get; set; }

		public float TextDuration;

		public float TextVelocity
		{
			get
			{
				return Behavior.Options.InternalOptions.WriteVelocity;
			}
		}

		public EventDataScriptAsyncMessage AsyncMessage
		{
			get;
			set;
		}

		/// <summary>
		/// Every voice started by PlayVoice, so earlier clips can be stopped even after Voice has
		/// been replaced.
		/// </summary>
		private readonly Stack<SoundComponent> _voices = new Stack<SoundComponent> ();


		/// <summary>
		/// Stops every earlier voice before playing the current one, so at most one voice tracked
		/// here is playing.
		/// </summary>
		public void PlayVoice ()
		{
			while(_voices.Count > 0)
			{
				_voices.Pop ().Stop (0);

			}

			if (Voice != null)
			{
				Voice.Play ();

				_voices.Push (Voice);
			}

		}

		/// <summary>
		/// Stops the current voice even if it was never pushed, then empties the stack.
		/// </summary>
		public void StopVoice ()
		{
			if (Voice != null)
			{
				Voice.Stop (0);
			}

			while (_voices.Count > 0)
			{
				_voices.Pop ().Stop (0);

			}
		}

		public void UpdateMessage (string messageText, SoundComponent voice)
		{
			MessageText = messageText;
			Voice = voice;
		}

		/// <summary>
		/// Taps reach only states derived from CatBehaviorState; any other state ignores them.
		/// </summary>
		public void DownHandler ()
		{
			var state = CurrentState as CatBehaviorState;

			if (state == null)
			{
				return;
			}

			state.DownHandler ();
		}

		public bool HasVoice ()
		{
			return Voice != null;
		}

		public bool IsVoicePlaying ()
		{
			if (Voice == null)
			{
				return false;
			}

			return Voice.IsPlaying;

		}




	}
}
