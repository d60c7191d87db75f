using System;
using Moon.Framework.Objects.Behaviors.CameraController;
using Moon.Framework.Objects.Models.Scenes;

namespace Zaldezo.Controls
{
	/// <summary>
	/// A device the hero works in place of walking (a valve, the owl gun), as its player handler
	/// calls it.
	/// </summary>
	public interface IPlayerHandlerBehavior
	{
		BasicScene Scene { get; }

		IInputEnabler InputEnabler { get; }

		void OnHandlePlayerState();

		void OnDown();

		void EnterGameMode();

		void ExitGameMode();

		void OnOverrideFocusCamera(Action callback);
	}
}
