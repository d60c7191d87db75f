using Moon.Framework.Mathematics;
using Moon.Framework.Objects.Behaviors.States;
using Zaldezo.Common;

namespace Zaldezo.Players
{
	/// <summary>
	/// The wolf's states: it idles, walks or runs (its clip paced by its speed), creeps, and jumps
	/// the jump arcs in a parabola. The behaviour hands it the frame time and the arc it is on.
	/// </summary>
	public class WolfController : AnimationStateController<WolfBehavior>
	{
		public float Time;

		public SceneGraphArc ActualArc;

		public SceneGraphArcType ArcType;

		public WolfController(WolfBehavior behavior)
			: base(behavior, false)
		{
			var o = behavior.AnimatorOptions ?? new WolfAnimatorOptions();
			AddState(new WolfIdle { AnimationName = o.AnimationIdle, AnimationCircled = true });
			AddState(new WolfWalk { AnimationName = o.AnimationWalk, AnimationCircled = true });
			AddState(new WolfRun { AnimationName = o.AnimationRun, AnimationCircled = true });
			AddState(new WolfCreep { AnimationName = o.AnimationCreep, AnimationCircled = true });
			AddState(new WolfJump { AnimationName = o.AnimationJump });
			SetState<WolfIdle>();
		}
	}

	public class WolfState : AnimationState<WolfController>
	{
		/// <summary>
		/// The state the wolf's motion calls for: the arc it is on, then its speed.
		/// </summary>
		protected void SetMotionState()
		{
			var behavior = Controller.Behavior;
			if (Controller.ArcType == SceneGraphArcType.Jump && behavior.IsMoving)
				Set<WolfJump>();
			else if (!behavior.IsMoving)
				Set<WolfIdle>();
			else if (Controller.ArcType == SceneGraphArcType.Creep)
				Set<WolfCreep>();
			else if (behavior.Run)
				Set<WolfRun>();
			else
				Set<WolfWalk>();
		}

		private void Set<T>()
		{
			if (Controller.CurrentState?.GetType() != typeof(T))
				Controller.SetState<T>();
		}

		public override void AfterUpdate()
		{
			SetMotionState();
		}
	}

	public class WolfIdle : WolfState
	{
	}

	/// <summary>
	/// The clip runs at the pace of the wolf's speed against the speed it was drawn for.
	/// </summary>
	public class WolfWalk : WolfState
	{
		protected virtual float AnimationVelocity
		{
			get { return Controller.Behavior.WalkAnimationVelocity; }
		}

		public override void Update()
		{
			if (Animation != null && AnimationVelocity > 0)
				Animation.TimeScale = MathF.Abs(Controller.Behavior.CurrentVelocity) / AnimationVelocity;
		}
	}

	public class WolfRun : WolfWalk
	{
		protected override float AnimationVelocity
		{
			get { return Controller.Behavior.RunAnimationVelocity; }
		}
	}

	public class WolfCreep : WolfState
	{
	}

	/// <summary>
	/// Over a jump arc the wolf's drawing rises in a parabola half as high as the arc is long; it
	/// lands (a sound) when the arc ends.
	/// </summary>
	public class WolfJump : WolfState
	{
		public override void Update()
		{
			var arc = Controller.ActualArc;
			var behavior = Controller.Behavior;
			if (arc == null)
				return;
			var length = (arc.B.Position - arc.A.Position).GetLengthXY();
			if (length <= 0)
				return;
			var from = arc.A.Position;
			var to = arc.B.Position;
			var position = behavior.GetPosition();
			var t = MathF.Saturate((position - from).GetLengthXY() / length);
			if ((position - to).GetLengthXY() < (position - from).GetLengthXY() && (to - from).x * behavior.CurrentVelocity < 0)
				t = 1 - MathF.Saturate((position - to).GetLengthXY() / length);
			behavior.YCorrectionOffset = length * 0.5f * 4 * t * (1 - t);
		}

		public override void StateDeactivated()
		{
			base.StateDeactivated();
			Controller.Behavior.YCorrectionOffset = 0;
			Controller.Behavior.PlayLanding();
		}
	}
}
