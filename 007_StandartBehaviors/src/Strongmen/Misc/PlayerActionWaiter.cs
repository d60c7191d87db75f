/*
 * Waits as a scene update object for the player to act, then runs a callback. Each update reads
 * the latest player-position event, and the wait ends through Finish on damage, on the requested
 * tap, or when the player crosses the stored X.
 */
using System;
using Moon.Framework.Objects.Models.Abstracts;
using Moon.Framework.Objects.Models.Scenes;
using Moon.Framework.Objects.Models.Scripting;

namespace StandartBehaviors.Strongmen.Misc
{
	public class PlayerActionWaiter : BasicObject
	{
		public BasicScene Scene;

		public Action Action;

		public UserAction UserAction;

		public float PositionX;
		public float PositionY;
		public float PositionZ;

		public override Moon.Framework.Objects.Models.DataPackage Package
		{
			get { return null; }
		}

		public void Finish()
		{
			// Unregistering before the callback keeps later scene updates from calling Finish a
			// second time.
			Scene.RemoveUpdateObject(this);
			Action();
		}

		public override void Update(float time)
		{
			var playerChangePosition = Scene.BehaviorEventsManager.ListenEvent<EventDataPlayerChangePosition>(this);

			if (playerChangePosition == null)
				return;

			if (playerChangePosition.ReceivedDamage)
			{
				Finish();
				return;
			}

			if ((UserAction == UserAction.LeftTap) && playerChangePosition.LeftTap)
			{
				Finish();
				return;
			}

			// Leaving the ground also counts as the right-tap action.
			if ((UserAction == UserAction.RightTap) && (playerChangePosition.RightTap || !playerChangePosition.IsOnGround))
			{
				Finish();
				return;
			}

			// Reverse flips the crossing test. With PositionX 120, a player at 121 ends the wait
			// when not reversed, and a player at 119 ends it when reversed.
			if (playerChangePosition.Reverse)
			{
                if (playerChangePosition.PlayerPositionX < PositionX)
                    Finish();
            }
			else
			{
                if (playerChangePosition.PlayerPositionX > PositionX )
                    Finish();
            }
		}
	}
}
