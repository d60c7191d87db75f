/*
 * The monkey player: its options, its animator names, its behaviour and a two-state animation
 * controller. The behaviour creates MonkeyController when it instances its state controller, then
 * borrows that controller's SoundController. Each state's AfterUpdate switches between idle and
 * walk from the behaviour's IsMoving.
 */
using System;
using Moon.Framework.Core;
using Moon.Framework.Objects.Behaviors;
using Moon.Framework.Objects.Behaviors.States;
using Moon.Framework.Objects.Models.Scripting;
using Zaldezo.Common;

namespace Zaldezo.Players
{
	[GenerateBooster]
	public class MonkeyInternalOptions : ZaldezoInternalOptions
	{
	}

	[GenerateBooster]
	public class MonkeySharedOptions : PrefabBehaviorOptions<MonkeyInternalOptions>
	{
		public override void OnSynchronizeOptions(IPrefabContext context)
		{
		}
	}

	[GenerateBooster]
	public class MonkeyAnimatorOptions : BasicNativeDataModel, IPlayerTalkAimator
	{
		[MoonTypeConverter("AnimationName")]
		public string AnimationIdle { get; set; }

		[MoonTypeConverter("AnimationName")]
		public string AnimationWalk { get; set; }

		[MoonTypeConverter("AnimationName")]
		public string AnimationNameTalk { get; set; }
	}

	/// <summary>
	/// The third player (index 2, the players' Monkey collision category): it walks and climbs
	/// wherever the graph lets it, but takes no jumps, creeps or closed doors.
	/// </summary>
	public class MonkeyBehavior : ZaldezoPlayerBehaviorBase<MonkeySharedOptions, MonkeyInternalOptions, MonkeyAnimatorOptions>
	{
		private MonkeyController _controller;

		protected override int PlayerIndex
		{
			get { return Constants.MonkeyPlayerIndex; }
		}

		/// <summary>
		/// Reads _controller, so it works only once InstanciateStateController has run.
		/// </summary>
		protected override SoundController SoundController
		{
			get { return _controller.SoundController; }
		}

		protected override StateController InstanciateStateController()
		{
			return _controller = new MonkeyController(this);
		}

		public override void FocusCamera(Action callback)
		{
			// When the camera controller calls back, the target is cleared first and the caller's
			// callback, if any, runs after it.
			SceneGraphBehavior.CameraController.SetTarget(this, () =>
			{
				SceneGraphBehavior.CameraController.SetTarget(null);
				callback?.Invoke();
			});
		}

		public override bool IsArcEnabled(SceneGraphArc arc)
		{
			// A door whose UserData is an IArcExternalEnabler decides alone, even over enemy
			// blocking. A door without one falls through to the general test.
			if (arc.Type == SceneGraphArcType.Door && arc.UserData is IArcExternalEnabler enabler)
				return enabler.IsEnabled(this);

			// E.g. a Walk arc passes only while no enemy blocks it.
			return arc.Type != SceneGraphArcType.Jump && arc.Type != SceneGraphArcType.Creep && !arc.BlockedByEnemy;
		}
	}

	/// <summary>
	/// The monkey idles or walks.
	/// </summary>
	public class MonkeyController : AnimationStateController<MonkeyBehavior>
	{
		public MonkeyController(MonkeyBehavior behavior)
			: base(behavior, false)
		{
			// Missing animator options give states with null animation names instead of a null
			// reference.
			var o = behavior.AnimatorOptions ?? new MonkeyAnimatorOptions();
			AddState(new MonkeyState { AnimationName = o.AnimationIdle, AnimationCircled = true });
			AddState(new MonkeyWalk { AnimationName = o.AnimationWalk, AnimationCircled = true });
			SetState<MonkeyState>();
		}
	}

	public class MonkeyState : AnimationState<MonkeyController>
	{
		public override void AfterUpdate()
		{
			var moving = Controller.Behavior.IsMoving;
			// MonkeyWalk derives from MonkeyState, so this type test tells walking from idle.
			if (moving && !(this is MonkeyWalk))
				Controller.SetState<MonkeyWalk>();
			else if (!moving && this is MonkeyWalk)
				Controller.SetState<MonkeyState>();
		}
	}

	public class MonkeyWalk : MonkeyState
	{
	}
}
