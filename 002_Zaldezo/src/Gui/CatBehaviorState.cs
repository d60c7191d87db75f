/*
 * Base class for the cat's behavior states. It offers shared checks that move to disappearing when
 * the message text has been cleared or to appearing when text is present, plus an empty tap hook
 * that states may override.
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
using Moon.Framework.Objects.Behaviors.States;

namespace Zaldezo.Gui
{
	public class CatBehaviorState : State<CatBehaviorController>
	{

		/// <summary>
		/// Returns true when it switched state, so a caller can skip the rest of its own update for
		/// that frame.
		/// </summary>
		public bool TestDisappear ()
		{
			if (Controller.MessageText == null)
			{
				Controller.SetState<CatDisappearBehaviorState> ();
				return true;
			}

			return false;
		}

		public void TestAppear ()
		{
			if (Controller.MessageText != null)
			{
				Controller.SetState<CatAppearBehaviorState> ();
			}
		}

		public virtual void DownHandler ()
		{

		}

	}
}
