using System.Linq;
using Moon.Framework.Mathematics;
using Moon.Framework.Objects;
using Moon.Framework.Objects.Models.Abstracts;
using Zaldezo.Common;
using Zaldezo.Players;

namespace Zaldezo.Controls
{
	/// <summary>
	/// Lets the hero take over a device (a valve, the owl gun). A tap on the device sends him to its
	/// stand node; there the device handles him: he takes its state, faces it, the device becomes
	/// the scene's game mode and the camera shows it. ReturnPlayerControl gives him back to the
	/// user, walking to the tapped point if one is given.
	/// </summary>
	public class PlayerHandler
	{
		private readonly IPlayerHandlerBehavior _behavior;
		private readonly VisualObject _sender;
		private readonly SceneGraphNode _node;
		private readonly GameModeButtons _buttons;

		public PlayerHandler(IPlayerHandlerBehavior behavior, VisualObject sender, SceneGraphNode node, GameModeButtons buttons)
		{
			_behavior = behavior;
			_sender = sender;
			_node = node;
			_buttons = buttons;

			foreach (var control in new[] { sender }.Concat(sender.Childs).OfType<VisualControl>())
			{
				if (control.DownHandler != null)
					continue;
				control.AllowUserInteractionsForParents();
				control.DownHandler = (c, m) => Down();
			}
		}

		/// <summary>
		/// The hero faces left while he handles the device.
		/// </summary>
		public bool TurnLeft { get; set; }

		/// <summary>
		/// Where the target marker stands from the stand node while the hero walks there.
		/// </summary>
		public Vector ClickOffset { get; set; }

		public bool PlayerHandled { get; private set; }

		private ISceneGraphBehavior SceneGraphBehavior
		{
			get { return (_behavior.Scene?.Package?.CurrentScene ?? _behavior.Scene)?.BehaviorInstance as ISceneGraphBehavior; }
		}

		/// <summary>
		/// A tap on the device: handled, it goes to the device; otherwise the hero, if he is the
		/// active player with free hands, walks to the stand node.
		/// </summary>
		public void Down()
		{
			if (PlayerHandled)
			{
				_behavior.OnDown();
				return;
			}

			var scene = SceneGraphBehavior;
			var zaldezo = scene?.Zaldezo;
			if (zaldezo == null || scene.ActualPlayer != zaldezo || !zaldezo.FreeHands)
				return;

			scene.ExitGameModeOnTap();
			zaldezo.SetFinishAction(HandlePlayer);
			var position = _node?.Position ?? _sender.AbsolutePosition;
			zaldezo.MoveToPosition(position, ClickOffset);
		}

		/// <summary>
		/// The hero has reached the device and operates it.
		/// </summary>
		public void HandlePlayer()
		{
			var scene = SceneGraphBehavior;
			var zaldezo = scene.Zaldezo;
			PlayerHandled = true;
			if (TurnLeft)
				zaldezo.TurnLeft();
			else
				zaldezo.TurnRight();
			_behavior.OnHandlePlayerState();
			scene.GameMode = _behavior as IGameMode;
			_behavior.EnterGameMode();
			_sender.Scene.BehaviorEventsManager.RiseEvent(new EventDataEnterGameMode { Buttons = _buttons });

			if (_behavior is Moon.Framework.Objects.Behaviors.CameraController.ICameraTarget target)
			{
				scene.CameraController.TouchController?.AddInputEnabler(_behavior.InputEnabler);
				_behavior.OnOverrideFocusCamera(() => scene.CameraController.SetTarget(target, () =>
					scene.CameraController.TouchController?.RemoveInputEnabler(_behavior.InputEnabler)));
			}
		}

		public void ReturnPlayerControl(Vector? position = null)
		{
			if (!PlayerHandled)
				return;

			var scene = SceneGraphBehavior;
			PlayerHandled = false;
			if (scene.GameMode == _behavior as IGameMode)
				scene.GameMode = null;
			_behavior.ExitGameMode();
			_sender.Scene.BehaviorEventsManager.RiseEvent(new EventDataEnterGameMode { Buttons = GameModeButtons.None });
			scene.Zaldezo.SetState<ZaldezoIdle>();
			scene.Zaldezo.FocusCamera(null);
			if (position.HasValue)
				scene.Zaldezo.MoveToPosition(position.Value, Vector.Empty);
		}
	}
}
