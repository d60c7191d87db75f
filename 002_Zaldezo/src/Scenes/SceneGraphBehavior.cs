/*
 * Provides a scene behavior for cut scenes that fills the scene-graph role with fixed or empty
 * answers and a camera controller that does not move. On Load it walks every visual object in the
 * scene, groups those whose behavior implements IOrderedUpdate by their update order, and adds a
 * scene-graph node at each one's position. The groups are then sorted by key, and each member is
 * loaded and later updated in that order. Most other members return constants, empty lists or
 * null, or are empty methods. Load must run before Update, because the sorted order array is only
 * built in Load.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Zaldezo.Common;
using Moon.Framework.Core;
using Moon.Framework.Mathematics;
using Moon.Framework.Objects;
using Moon.Framework.Objects.Behaviors.CameraController;
using Moon.Framework.Objects.Models;
using Moon.Framework.Objects.Models.Abstracts;
using Moon.Framework.Objects.Models.Scenes;
using Moon.Framework.Objects.Models.Scripting;

namespace Zaldezo.Scenes
{
	/// <summary>
	/// Camera controller that holds a target but never moves: updates, waits and hints do nothing,
	/// and the async target call always reports false.
	/// </summary>
	public class DummyCameraController : ICameraController
	{
		private ICameraTarget _target;

		public ICameraTouchController TouchController { get; set; } = new DummyTouchController();
		
		public ICameraTarget ActualTarget { get; set; }
		public CameraMode CameraMode { get; }
		
		/// <summary>
		/// Only records the target as ActualTarget; the callback and safe-zone flag are not used.
		/// </summary>
		public void SetTarget(ICameraTarget target, Action callback, bool useSafeZone = false)
		{
			ActualTarget = target;
		}

		public async Task<bool> SetTargetAsync(ICameraTarget target, bool useSafeZone = false)
		{
			return false;
		}

		public void Update(float time)
		{
			
		}

		public async Task WaitForTargetStop()
		{
			
		}

		public void SetHint(ICameraTarget hint)
		{
			
		}
	}

	/// <summary>
	/// Touch controller whose members do nothing apart from storing InputEnabled.
	/// </summary>
	public class DummyTouchController : ICameraTouchController
	{
		public CameraTouchMode TouchMode { get; }
		public bool InputEnabled { get; set; }
		
		public void AddInputEnabler(IInputEnabler value)
		{
		}

		public void RemoveInputEnabler(IInputEnabler value)
		{
		}

		public void Update(Moon.Framework.Objects.Behaviors.InputController.InputTouchUpdateArgs e)
		{
		}
	}
	
	/// <summary>
	/// Scene-level behavior used in cut scenes; it drives the ordered updates of the scene's
	/// objects and otherwise supplies the shared scene-graph interface with neutral values.
	/// </summary>
	public class CutSceneBehavior : Behavior<GameScene, CutSceneSharedOptions>, ILoadBehavior, IUpdateBehavior, ISceneGraphBehavior, ICameraTarget
	{
		/// <summary>
		/// Maps each update order to the objects that report it, kept in the order the scene
		/// traversal visited them.
		/// </summary>
		private Dictionary<UpdateOrder, List<IOrderedUpdate>> _orderedUpdate = new Dictionary<UpdateOrder, List<IOrderedUpdate>>();

		public SceneScore SceneScore { get; } = new SceneScore();

		public ICameraController CameraController { get; } = new DummyCameraController();
		
		public SceneGraph SceneGraph { get; } = new SceneGraph(0.01f, 1);

		public SceneGraph RailsGraph { get; } = new SceneGraph(0.01f, 1);

		/// <summary>
		/// Two slots, matching the two-entry Players array, both starting as Vector.Empty.
		/// </summary>
		public Vector[] PlayerPositions { get; } = {Vector.Empty, Vector.Empty};

		public List<IBoxBehavior> Boxes { get; } = new List<IBoxBehavior>();

		public List<IOwl> Owls { get; } = new List<IOwl>();

		private KeyValuePair<UpdateOrder, List<IOrderedUpdate>>[] _updateOrder;

		private SceneGraphBuilder _builder;

		public void Load(LoadArgs e)
		{
			Scene.ForeachVisualObject(FiltBehaviors, true);
			// Sorts the groups by key so that every object in a lower group loads and updates
			// before any object in a higher group. For example, objects visited with orders B, A,
			// B become A:[second], B:[first, third].
			_updateOrder = _orderedUpdate.OrderBy(v => v.Key).ToArray();

			// The builder is created only after the traversal, so the scene-graph nodes added
			// during filtering already exist when it is constructed.
			_builder = new SceneGraphBuilder(Sender);

			SharedData = new SceneSharedData();

			foreach (var list in _updateOrder)
			{
				foreach (IOrderedUpdate updatable in list.Value)
				{
					updatable.Load(e);
				}
			}
		}

		/// <summary>
		/// Traversal callback; objects whose behavior is not IOrderedUpdate are skipped and get no
		/// scene-graph node.
		/// </summary>
		private void FiltBehaviors(VisualObject visualObject)
		{
			var behaviorInstance = visualObject.BehaviorInstance;

			if (behaviorInstance is IOrderedUpdate updatable)
			{
				var updateOrder = updatable.GetUpdateOrder();
				// Creates the list the first time an order value is seen, so later objects with
				// the same order append to it.
				if (!_orderedUpdate.ContainsKey(updateOrder))
				{
					_orderedUpdate.Add(updateOrder, new List<IOrderedUpdate>());
				}

				_orderedUpdate[updateOrder].Add(updatable);
				SceneGraph.FindOrCreateNode(visualObject.AbsolutePosition);
			}
		}

		/// <summary>
		/// Uses the order fixed in Load, so objects added to the scene afterwards are not updated.
		/// </summary>
		public void Update(UpdateArgs e)
		{
			foreach (var list in _updateOrder)
			{
				foreach (IOrderedUpdate updatable in list.Value)
				{
					updatable.Update(e);
				}
			}
		}
		
		public Vector[] GetPositions(){
			return new[]{Vector.Empty};
		}
		public bool IsMoving => false;

		public SceneGraphBuilder Builder => _builder;
		public ICameraTarget GetCameraTarget() => this;

		public Vector CurrentPlayerPosition { get; set; }

		public void EnableArcs(Common.SceneGraphArcType type)
		{
		}

		public void DisableArcs(Common.SceneGraphArcType type)
		{
		}

		public int DefaultPlayerIndex => -1;
		public Misc.TutorialBehavior Tutorial { get; set; }
		public Misc.TutorialBehavior GuiTutorial { get; set; }

		/// <summary>
		/// Leaves game mode only when a game mode is set and it allows leaving by moving.
		/// </summary>
		public void ExitGameModeOnTap()
		{
			if (GameMode != null && GameMode.AllowExitWithMove())
			{
				GameMode.Exit();
			}
		}

		private SceneSwap _sceneSwap = new SceneSwap();
		public SceneSwap SceneSwap => _sceneSwap;
		
		public string OverrideZaldezoMessage { get; set; }
		public bool StrictFiguresMode => false;
		public List<Enemies.EnemyPatrolBehavior> EnemyPatrol { get; } = new List<Enemies.EnemyPatrolBehavior>();

		public Controls.CameraFocusQueue CameraFocusQueue => null;

		public IZaldezoPlayerBehavior[] Players { get; set; } = new IZaldezoPlayerBehavior[2];
		public IZaldezoPlayerBehavior ActualPlayer { get; set; }
		public List<Common.SceneGraphArc> Doors { get; } = new List<Common.SceneGraphArc>();
		public List<Common.SceneGraphArc> Bridges { get; } = new List<Common.SceneGraphArc>();
		public Players.ZaldezoBehavior Zaldezo { get; set; }
		public Npc.AntagonistBehavior Antagonist { get; set; }
		public SceneSharedData SharedData { get; set; }
		public bool PlayersMovement { get; set; }

		public void RefreshTriggers()
		{
		}

		public IGameMode GameMode { get; set; }
		public IGamepadBehavior Gamepad { get; set; }

		public List<Gui.IMapObject> GetMapObject()
		{
			return new List<Gui.IMapObject>();
		}

		public Npc.VasilisaBehavior Vasilisa { get; set; }
	}
}
