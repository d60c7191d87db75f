using System.Collections.Generic;
using Moon.Framework.Mathematics;
using Moon.Framework.Objects.Behaviors.CameraController;
using Zaldezo.Common;
using Zaldezo.Controls;
using Zaldezo.Gui;
using Zaldezo.Scenes;

namespace Zaldezo
{
	/// <summary>
	/// The scene's behaviour as the level's behaviours reach it: its graph, camera, players and
	/// shared state. The members typed by the behaviours that no file defines yet (the hero,
	/// antagonist, Vasilisa, tutorials, enemy patrols) join it with them.
	/// </summary>
	public partial interface ISceneGraphBehavior
	{
		SceneGraphBuilder Builder { get; }

		SceneGraph SceneGraph { get; }

		SceneGraph RailsGraph { get; }

		ICameraController CameraController { get; }

		ICameraTarget GetCameraTarget();

		SceneScore SceneScore { get; }

		IZaldezoPlayerBehavior[] Players { get; set; }

		IZaldezoPlayerBehavior ActualPlayer { get; set; }

		SceneSharedData SharedData { get; set; }

		bool PlayersMovement { get; set; }

		IGameMode GameMode { get; set; }

		IGamepadBehavior Gamepad { get; set; }

		SceneSwap SceneSwap { get; }

		List<IMapObject> GetMapObject();

		List<SceneGraphArc> Doors { get; }

		List<SceneGraphArc> Bridges { get; }

		void ExitGameModeOnTap();

		string OverrideZaldezoMessage { get; set; }

		bool StrictFiguresMode { get; }

		Vector CurrentPlayerPosition { get; set; }

		Vector[] PlayerPositions { get; }

		List<IBoxBehavior> Boxes { get; }

		List<IOwl> Owls { get; }

		void EnableArcs(SceneGraphArcType type);

		void DisableArcs(SceneGraphArcType type);

		int DefaultPlayerIndex { get; }

		void RefreshTriggers();
	}
}
