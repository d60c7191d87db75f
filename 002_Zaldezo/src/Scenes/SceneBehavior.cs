/*
 * Loads, orders and updates every scene behavior that implements IOrderedUpdate, and owns the
 * camera controller, the shared scene data and the walk graph built by its options. Load must run
 * before Update or RefreshTriggers. It builds the graph, then walks the scene so FiltBehaviors can
 * group behaviors by UpdateOrder and preload them. It then loads the groups in sorted order and
 * lets shared-data initializers fill a fresh SceneSharedData. Each Update first handles script
 * messages that grab or release player control or retarget the camera, then ticks input, the
 * camera and each group in key order.
 */
using System.Collections.Generic;
using System.Linq;
using Zaldezo.Common;
using Zaldezo.Controls;
using Zaldezo.Enemies;
using Zaldezo.Gui;
using Zaldezo.Misc;
using Zaldezo.Npc;
using Zaldezo.Scenes;
using Moon.Framework.Core;
using Moon.Framework.Mathematics;
using Moon.Framework.Objects;
using Moon.Framework.Objects.Behaviors.CameraController;
using Moon.Framework.Objects.Models.Abstracts;
using Moon.Framework.Objects.Models.Scenes;
using Moon.Framework.Objects.Models.Scripting;
using Moon.Framework.Utilities;

namespace Zaldezo.Scenes
{
	public class SceneBehavior : Behavior<GameScene, SceneSharedOptions>, ILoadBehavior, ISceneGraphBehavior, ICameraTarget,
		IUpdateBehavior, IInputEnabler
	{

		private ICameraController _cameraController;
		
		/// <summary>
		/// Filled only by FiltBehaviors during Load's scene walk; _updateOrder is a sorted snapshot
		/// taken afterwards, so entries added here later are never updated.
		/// </summary>
		private Dictionary<UpdateOrder, List<IOrderedUpdate>> _orderedUpdate = new Dictionary<UpdateOrder, List<IOrderedUpdate>>();
		private KeyValuePair<UpdateOrder, List<IOrderedUpdate>>[] _updateOrder;
		
		private readonly Vector[] _playerPositions = new Vector[Constants.PlayersCount];
		private bool _playersMovement = true;
		private CameraFocusQueue _cameraFocusQueue;
		private CameraTargetVisualObject _overrideTarget;

		/// <summary>
		/// Set when a script grabs control while a touch controller exists; IsInputEnabled reports
		/// its negation to the touch controller this behavior registers with.
		/// </summary>
		private bool _playerControlGrabed;

		public SceneGraphBuilder Builder
		{
			get { return Options.GraphBuilder; }
		}

		public ICameraTarget GetCameraTarget()
		{
			return ActualPlayer;
		}

		public SceneScore SceneScore { get; set; }

		public bool PlayersMovement
		{
			get { return _playersMovement; }
			set { _playersMovement = value; }
		}

		/// <summary>
		/// Does work only after Load has built _updateOrder; calls Refresh on each member of the
		/// Triggers group that is a TriggerBehaviorBase and skips every other member.
		/// </summary>
		public void RefreshTriggers()
		{
			foreach (var updates in _updateOrder)
			{
				if (updates.Key == UpdateOrder.Triggers)
				{
					foreach (var orderedUpdate in updates.Value)
					{
						var trigger = orderedUpdate as TriggerBehaviorBase;
						if (trigger != null)
						{
							trigger.Refresh();
						}
					}
				}
			}
		}

		public IGameMode GameMode
		{
			get; set;
		}

		public IGamepadBehavior Gamepad { get; set; }
		
		public SceneSwap SceneSwap { get; } = new SceneSwap();
		
		private readonly List<IBoxBehavior> _boxes = new List<IBoxBehavior>();

		private List<IMapObject> _mapObjects = new List<IMapObject>();

		public List<IMapObject> GetMapObject()
		{
			return _mapObjects;
		}
		
		private List<SceneGraphArc> _doors = new List<SceneGraphArc>();
		private List<SceneGraphArc> _bridges = new List<SceneGraphArc>();
		public List<EnemyPatrolBehavior> EnemyPatrol { get; } = new List<EnemyPatrolBehavior>();
		private List<IOwl> _owls = new List<IOwl>();

		public List<SceneGraphArc> Doors
		{
			get { return _doors; }
		}

		public List<SceneGraphArc> Bridges
		{
			get { return _bridges; }
		}

		public VasilisaBehavior Vasilisa { get; set; }

		public int DefaultPlayerIndex
		{
			get { return Constants.DefaultPlayerIndex; }
		}

		public TutorialBehavior Tutorial { get; set; }
		public TutorialBehavior GuiTutorial { get; set; }
		
		public void ExitGameModeOnTap()
		{
			if (GameMode != null && GameMode.AllowExitWithMove())
			{
				GameMode.Exit();
			}
		}

		public string OverrideZaldezoMessage { get; set; }

		public bool StrictFiguresMode
		{
			get { return Options.StrictFiguresMode; }
		}

		public CameraFocusQueue CameraFocusQueue
		{
			get { return _cameraFocusQueue; }
		}

		public void Load(LoadArgs e)
		{
			_cameraFocusQueue = new CameraFocusQueue(this);
			for (int i = 0; i < _playerPositions.Length; i++)
			{
				_playerPositions[i] = Vector.NegativeInfinity;
			}

			Sender.ActualScene.ForceUpdateLazy(true);

			SceneScore = new SceneScore();

			Players = new IZaldezoPlayerBehavior[Constants.PlayersCount];

			// The graph is built before the scene walk, so behaviors preloaded during the walk and
			// loaded below can already reach SceneGraph and the builder.
			Options.CreateBuilder(Sender);

			Scene.ForeachVisualObject(FiltBehaviors, true);

			// Needs Zaldezo to have been assigned by a behaviour's Preload during the walk above;
			// otherwise this throws.
			Scene.Camera.PositionX = Zaldezo.Sender.PositionX;
			Scene.Camera.PositionY = Zaldezo.Sender.PositionY;

			var controller = new AbstractCameraController(Scene.Camera);
			controller.TouchController = new Moon.Framework.Objects.Behaviors.CameraController.FreeMoveTouchConroller(controller, Scene.Camera);
			controller.Load();
			_cameraController = controller;

			// Sorting by the UpdateOrder key fixes the order of the Load, InitSharedData and
			// Update calls across groups; inside one group, behaviors keep the order in which the
			// walk found them.
			_updateOrder = _orderedUpdate.OrderBy(v => v.Key).ToArray();

			_mapObjects.Clear();
			_mapObjects.TrimExcess();

			//first loading
			foreach (var orderedUpdate in _updateOrder)
			{
				foreach (var updatable in orderedUpdate.Value)
				{
					// A failing Load is logged and skipped, so the rest of the group and later
					// groups still load; the behavior stays in the update list and can still be
					// collected as a map object.
					try
					{
						updatable.Load(e);
					}
					catch (System.Exception error)
					{
						Log.Instance.Exception(error);
					}
					var mapObject = updatable as IMapObject;
					if (mapObject != null)
					{
						_mapObjects.Add(mapObject);
					}
				}
			}

			//init shared data
			SharedData = new SceneSharedData();

			// SharedData was just replaced, so values written into the previous instance are
			// dropped and initializers write into the new one.
			SharedData.LoadTitorialsCounter(Package);

			foreach (var orderedUpdate in _updateOrder)
			{
				foreach (var sharedDataProvider in orderedUpdate.Value)
				{
					var shDataInit = sharedDataProvider as ISharedDataInitializer;
					if (shDataInit != null)
					{
						shDataInit.InitSharedData();
					}
				}
			}
			
			_doors.Clear();
			// Collects the Door and Bridge arcs of the graph built in this Load; arcs of other
			// types are ignored.
			foreach (var arc in SceneGraph.Arcs)
			{
				if(arc.Type == SceneGraphArcType.Door)
					_doors.Add(arc);
				if(arc.Type == SceneGraphArcType.Bridge)
					_bridges.Add(arc);
			}
		}

		/// <summary>
		/// Scene-walk callback: groups each IOrderedUpdate behavior under its UpdateOrder, creating
		/// the list on first use, and calls Preload at once, before any behavior's Load has run.
		/// </summary>
		private void FiltBehaviors(VisualObject visualObject)
		{
			var behavior = visualObject.BehaviorInstance as IOrderedUpdate;
			if (behavior != null)
			{
				var order = behavior.GetUpdateOrder();
				if (!_orderedUpdate.ContainsKey(order))
				{
					_orderedUpdate.Add(order, new List<IOrderedUpdate>());
				}

				_orderedUpdate[order].Add(behavior);

				behavior.Preload();
			}
		}

		public ICameraController CameraController
		{
			get
			{
				return _cameraController;
			}
		}

		public SceneGraph SceneGraph
		{
			get { return Options.GraphBuilder.Graph; }
		}

		public SceneGraph RailsGraph
		{
			get { return Options.GraphBuilder.RailsGraph; }
		}

		public Vector CurrentPlayerPosition { get; set; }

		public Vector[] PlayerPositions
		{
			get { return _playerPositions; }
		}

		public List<IBoxBehavior> Boxes
		{
			get { return _boxes; }
		}

		public List<IOwl> Owls
		{
			get { return _owls; }
		}

		public void EnableArcs(SceneGraphArcType type)
		{
			Options.GraphBuilder.Graph.SetArcsEnabled(type, true);
		}

		public void DisableArcs(SceneGraphArcType type)
		{
			Options.GraphBuilder.Graph.SetArcsEnabled(type, false);
		}

		public IZaldezoPlayerBehavior ActualPlayer { get; set; }

		public Zaldezo.Players.ZaldezoBehavior Zaldezo { get; set; }
		public AntagonistBehavior Antagonist { get; set; }
		private SceneSharedData _sharedData = new SceneSharedData();

		public SceneSharedData SharedData
		{
			get { return _sharedData; }
			set { _sharedData = value; }
		}

		public IZaldezoPlayerBehavior[] Players { get; set; }

		public void Update(UpdateArgs e)
		{
			var message = Scene.BehaviorEventsManager.ListenEvent<EventDataScriptAsyncMessage>(this);
			if (message != null)
			{
				// Grabbing clears PlayerControl and notifies the player, but input is blocked
				// through IsInputEnabled only when a touch controller exists; the message finishes
				// immediately.
				if (message.Message == "ScriptMessageGrabPlayerControl")
				{
					SharedData.PlayerControl = false;
					ActualPlayer.NotifyPlayerControlChanged();
					if (CameraController.TouchController != null)
					{
						_playerControlGrabed = true;
						CameraController.TouchController.AddInputEnabler(this);
					}
					message.Finish();
				}
				else if (message.Message == "ScriptMessageReleasePlayerControl")
				{
					SharedData.PlayerControl = true;
					ActualPlayer.NotifyPlayerControlChanged();
					_overrideTarget = null;
					// The input enabler is removed only in the focus callback, so the touch
					// controller keeps consulting this behavior until the camera has refocused on
					// the player.
					ActualPlayer.FocusCamera(() =>
					{
						CameraController.TouchController.RemoveInputEnabler(this);
					});
					message.Finish();
				}
				else if (message.Message == "ScriptMessageSetCameraTarget")
				{
					var visual = message.GetParameter(0) as VisualObject;
					_overrideTarget = new CameraTargetVisualObject()
					{
						Entity = visual
					};
					// The message is finished from the controller's completion callback, so the
					// script waits until the camera has reached the new target; the override
					// target stays until control is released.
					CameraController.SetTarget(_overrideTarget, message.Finish, false);
				}
			}

			Scene.InputTouchController.Update(e.Time);
			CameraController.Update(e.Time);

			foreach (var orderedUpdate in _updateOrder)
			{
				// ActualCode and WasTap are cleared just before the Triggers group runs, so values
				// set by earlier groups this frame are discarded, while values set by triggers and
				// later groups remain until the next frame's reset.
				if (orderedUpdate.Key == UpdateOrder.Triggers)
				{
					SharedData.ActualCode = ButtonsSymbolCode.None;
					SharedData.WasTap = false;
				}
				
				foreach (var updatable in orderedUpdate.Value)
				{
					updatable.Update(e);
				}
			}
			
			_cameraFocusQueue.Update();
		}

		/// <summary>
		/// Returns a one-element array: the actual player's position, or Vector.Empty when no
		/// player is set.
		/// </summary>
		public Vector[] GetPositions()
		{
			if (ActualPlayer == null)
			{
				return new[] {Vector.Empty};
			}
			return new[] { ActualPlayer.GetPosition()};
		}

		public bool IsMoving
		{
			get { return ActualPlayer == null ? false : ActualPlayer.IsMoving; }
		}
		
		public bool IsInputEnabled
		{
			get { return !_playerControlGrabed; }
		}
	}
}
