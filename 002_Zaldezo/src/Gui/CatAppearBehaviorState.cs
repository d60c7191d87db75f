/*
 * Slides the cat up into view as the entry state of its behavior state machine. On activation it
 * clears the text, builds a one-step Y animation toward the controller's visible height and plays
 * the show sound. Each update then advances that animation with the controller's time. Once the
 * animation stops executing, it hands control to CatShowTextBehaviorState.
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
using Moon.Framework.Mathematics.Geometry;
using Moon.Framework.Utilities;
using Moon.Framework.Objects.Behaviors;
using Moon.Framework.Objects.Behaviors.States;





namespace Zaldezo.Gui
{
	public class CatAppearBehaviorState : CatBehaviorState
	{

		private AnimationChain _show;

		public override void StateActivated ()
		{
			base.StateActivated ();

			// The text is emptied first so no text from an earlier message is left on screen while
			// the cat rises.
			Controller.Behavior.UpdateTextValue (string.Empty);

			// A fresh chain is built on every activation, so each appearance runs for the full
			// AppearDuration.
			_show = new AnimationChain ()
				.Add<YAnimation> (Controller.AppearDuration, Ease.SmoothQuadric, Controller.PositionVisibleY);

			_show.Start (Controller.Behavior.Sender);
			Controller.Behavior.PlayShowSound ();
		}

		public override void Update ()
		{
			base.Update ();

			// Controller.Time is written by CatBehavior.Update just before the controller updates,
			// so the chain advances by this frame's time.
			_show.Update (Controller.Time);

			if(!_show.IsExecuting)
			{
				Controller.SetState<CatShowTextBehaviorState> ();
			}

		}
	}
}
