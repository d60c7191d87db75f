using Moon.Framework.Objects.Behaviors.States;

namespace Zaldezo.Gui
{
	/// <summary>
	/// The cat's animations in one skin: it idles, and plays an extra idle or talk now and then. A
	/// skin lacking an extra talk animation has no state for it.
	/// </summary>
	public class CatController : AnimationStateController<CatBehavior>
	{
		public CatController(CatBehavior behavior, string skin, bool forceLazy)
			: base(behavior, forceLazy)
		{
			var options = behavior.AnimatorOptions;
			skin = skin ?? string.Empty;
			AddState<CatStateIdle>(skin + options?.AnimationIdle);
			AddState<CatStateExtraIdle>(skin + options?.AnimationExtraIdle);
			if (behavior.FindAnimation(skin + options?.AnimationExtraTalk0) != null)
				AddState<CatStateExtraTalk0>(skin + options.AnimationExtraTalk0);
			if (behavior.FindAnimation(skin + options?.AnimationExtraTalk1) != null)
				AddState<CatStateExtraTalk1>(skin + options.AnimationExtraTalk1);
			SetState<CatStateIdle>();
		}
	}

	public class CatState : AnimationState<CatController>
	{
	}

	public class CatStateIdle : CatState
	{
		public CatStateIdle()
		{
			AnimationCircled = true;
		}
	}

	/// <summary>
	/// Plays its animation once, then the cat idles again.
	/// </summary>
	public class CatStateExtraIdle : CatState
	{
		public override void Update()
		{
			if (!IsAnimationExecuting())
				Controller.SetState<CatStateIdle>();
		}
	}

	public class CatStateExtraTalk0 : CatStateExtraIdle
	{
	}

	public class CatStateExtraTalk1 : CatStateExtraIdle
	{
	}
}
