using Moon.Framework.Objects.Behaviors.States;

namespace Zaldezo.Players
{
	/// <summary>
	/// The hero's states, each playing its clip of the current skin. A state that holds the hero
	/// still (a trigger pulled) sets LockMotions for the frame.
	/// </summary>
	public class ZaldezoController : AnimationStateController<ZaldezoBehavior>
	{
		public bool LockMotions;

		public ZaldezoController(ZaldezoBehavior behavior)
			: base(behavior, false)
		{
			SetSkin(null);
		}

		/// <summary>
		/// Every clip of a skin is the plain clip's name with the skin's prefix; the hero stands
		/// idle in the new skin.
		/// </summary>
		public void SetSkin(string skin)
		{
			var o = Behavior.AnimatorOptions ?? new ZaldezoAnimatorOptions();
			skin = skin ?? string.Empty;
			AddState(new ZaldezoIdle { AnimationName = skin + o.AnimationIdle, AnimationCircled = true });
			AddState(new ZaldezoWalk { AnimationName = skin + o.AnimationWalk, AnimationCircled = true });
			AddState(new ZaldezoRun { AnimationName = skin + o.AnimationRun, AnimationCircled = true });
			AddState(new ZaldezoLadderUp { AnimationName = skin + o.AnimationLadderUp, AnimationCircled = true });
			AddState(new ZaldezoLadderDown { AnimationName = skin + o.AnimationLadderDown, AnimationCircled = true });
			AddState(new ZaldezoEnableTrigger { AnimationName = skin + o.AnimationEnableTrigger });
			AddState(new ZaldezoDisableTrigger { AnimationName = skin + o.AnimationDisableTrigger });
			AddState(new ZaldezoVentilIdle { AnimationName = skin + o.AnimationVentilIdle, AnimationCircled = true });
			AddState(new ZaldezoVentilRotateLeft { AnimationName = skin + o.AnimationVentilRotateLeft });
			AddState(new ZaldezoVentilRotateRight { AnimationName = skin + o.AnimationVentilRotateRight });
			AddState(new ZaldezoConsoleIdle { AnimationName = skin + o.AnimationConsoleIdle, AnimationCircled = true });
			AddState(new ZaldezoOwlGunIdle { AnimationName = skin + o.AnimationOwlGunIdle, AnimationCircled = true });
			SetState<ZaldezoIdle>();
		}

		public override void Update()
		{
			LockMotions = false;
			base.Update();
		}
	}
}
