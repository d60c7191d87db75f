using Moon.Framework.Mathematics;
using Moon.Framework.Objects.Behaviors.States;
using Zaldezo.Common;

namespace Zaldezo.Players
{
	/// <summary>
	/// A state of the hero.
	/// </summary>
	public class ZaldezoState : AnimationState<ZaldezoController>
	{
		public void SetState<T>()
		{
			Controller.SetState<T>();
		}

		/// <summary>
		/// The speed of the state's clip; 1 without a clip.
		/// </summary>
		public float GetAnimationScale()
		{
			return Animation?.TimeScale ?? 1;
		}

		public void SetAnimationScale(float scale)
		{
			if (Animation != null)
				Animation.TimeScale = scale;
		}
	}

	/// <summary>
	/// Standing: a move starts the walk (or the run above the walk speed), a ladder arc the climb.
	/// </summary>
	public class ZaldezoIdle : ZaldezoState
	{
		public override void AfterUpdate()
		{
			var behavior = Controller.Behavior;
			if (behavior.ArcType == SceneGraphArcType.Ladder)
			{
				if (behavior.OffsetY > 0)
					SetState<ZaldezoLadderUp>();
				else
					SetState<ZaldezoLadderDown>();
			}
			else if (behavior.IsMoving)
			{
				if (behavior.Run)
					SetState<ZaldezoRun>();
				else
					SetState<ZaldezoWalk>();
			}
		}
	}

	/// <summary>
	/// Walking: back to idle when the hero stops or leaves the walk.
	/// </summary>
	public class ZaldezoWalk : ZaldezoState
	{
		public override void AfterUpdate()
		{
			var behavior = Controller.Behavior;
			if (!behavior.IsMoving || behavior.ArcType == SceneGraphArcType.Ladder || behavior.Run != (this is ZaldezoRun))
				SetState<ZaldezoIdle>();
		}
	}

	public class ZaldezoRun : ZaldezoWalk
	{
	}
}
