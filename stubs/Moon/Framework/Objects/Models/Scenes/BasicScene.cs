// Stand-in for the Moon engine's scene: layers of objects, lookup, camera, time scale, variables
// and services; one frame updates behaviours, update objects, physics and queued one-time actions;
// touches are handed to the behaviours and to the controls and GUI areas under them, outside the
// blocked area, and gestures to the behaviours. A scene may carry a behaviour of its own, which
// loads, updates and takes touches before its objects'; draggable panels follow a held touch and
// are dropped on their receivers.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Moon.Framework.Engine.Graphics;
using Moon.Framework.Mathematics;
using Moon.Framework.Mathematics.Geometry;
using Moon.Framework.Objects.Models.Abstracts;
using Moon.Framework.Objects.Models.Components;
using Moon.Framework.Objects.Models.Entities.CustomObjects.Gui;
using Moon.Framework.Objects.Models.Events;
using Moon.Framework.Objects.Models.Entities.CustomObjects.Gui.UIControl;
using Moon.Framework.Platform;
using Moon.Framework.Platform.Input;
using Moon.Framework.Objects.Models.Scripting;
using Moon.Framework.Physics.Portable;

namespace Moon.Framework.Objects.Models.Scenes
{
	public class BasicScene
	{
		private readonly List<BasicObject> _updateObjects = new List<BasicObject>();
		private readonly List<Action> _oneTimeActions = new List<Action>();
		private readonly MoonWorld _world = new MoonWorld();
		private float _timeScale = 1;
		private Bounds _motionBounds;
		private object _behaviorInstance;
		private readonly List<EventBusItem> _eventBus = new List<EventBusItem>();
		private UIPanel _dragged;
		private Vector _dragFrom;

		public BasicScene()
		{
			Layers = new LayersCollection(this);
			Services = new SceneServices(this);
		}

		public string Name { get; set; }

		public DataPackage Package { get; set; }

		public object BehaviorOptions { get; set; }

		/// <summary>
		/// The scene's own behaviour; setting it binds the behaviour to this scene.
		/// </summary>
		public object BehaviorInstance
		{
			get => _behaviorInstance;
			set
			{
				_behaviorInstance = value;
				if (value is BasicBehavior behavior)
					behavior.SenderScene = this;
			}
		}

		/// <summary>
		/// The scene's named script events.
		/// </summary>
		public List<EventBusItem> GetEventBus()
		{
			return _eventBus;
		}

		public LayersCollection Layers { get; }

		public BehaviorEventsManager BehaviorEventsManager { get; } = new BehaviorEventsManager();

		public SceneServices Services { get; }

		public Camera Camera { get; set; }

		public float ViewPortWidth { get; set; } = 1280;

		public float ViewPortHeight { get; set; } = 720;

		public CameraPerspective ApplyedCamera => new CameraPerspective(Camera, ViewPortWidth, ViewPortHeight);

		public List<EntityVariable> VariablesList { get; } = new List<EntityVariable>();

		public List<StaticLayer> StaticData { get; } = new List<StaticLayer>();

		/// <summary>
		/// Scaled duration of the last frame.
		/// </summary>
		public float LastUpdateTime { get; private set; }

		public MoonWorld GetWorld()
		{
			return _world;
		}

		public List<StaticLayer> GetStaticData()
		{
			return StaticData;
		}

		public float GetTimeScale()
		{
			return _timeScale;
		}

		public void SetTimeScale(float scale)
		{
			_timeScale = scale;
		}

		public void AddUpdateObject(BasicObject item)
		{
			if (!_updateObjects.Contains(item))
				_updateObjects.Add(item);
		}

		public void RemoveUpdateObject(BasicObject item)
		{
			_updateObjects.Remove(item);
		}

		/// <summary>
		/// Queues an action to run once at the end of the frame.
		/// </summary>
		public void AddOneTimeAction(Action action)
		{
			if (!_oneTimeActions.Contains(action))
				_oneTimeActions.Add(action);
		}

		public void RemoveOneTimeActions(Action action)
		{
			_oneTimeActions.RemoveAll(a => a == action);
		}

		/// <summary>
		/// Touches outside <paramref name="bounds"/> (in window coordinates) reach no behaviour;
		/// null lets all through.
		/// </summary>
		public void SetBlockMotions(Bounds bounds)
		{
			_motionBounds = bounds;
		}

		private IEnumerable<VisualObject> AllObjects()
		{
			foreach (var layer in Layers.ToArray())
			{
				foreach (var item in Descendants(layer))
					yield return item;
			}
		}

		private static IEnumerable<VisualObject> Descendants(VisualObject parent)
		{
			foreach (var child in parent.Childs.ToArray())
			{
				yield return child;
				foreach (var item in Descendants(child))
					yield return item;
			}
		}

		public void Foreach(Action<object> action)
		{
			foreach (var item in AllObjects().ToArray())
				action(item);
		}

		public Behaviors.InputController.InputTouchController InputTouchController { get; } = new Behaviors.InputController.InputTouchController();

		/// <summary>
		/// Objects that load lazily are loaded at once; the stand-in loads every object at once.
		/// </summary>
		public void ForceUpdateLazy(bool value)
		{
		}

		/// <summary>
		/// Each object of the layers and their children; a game scene with <paramref name="gui"/>
		/// also those of its GUI scene.
		/// </summary>
		public virtual void ForeachVisualObject(Action<VisualObject> action, bool gui)
		{
			foreach (var layer in Layers.ToArray())
				ForeachVisualObject(layer.Objects.ToArray(), action);
		}

		private static void ForeachVisualObject(IEnumerable<VisualObject> items, Action<VisualObject> action)
		{
			foreach (var item in items)
			{
				action(item);
				ForeachVisualObject(item.Childs.ToArray(), action);
			}
		}

		/// <summary>
		/// Calls <paramref name="action"/> on every layer, nested ones included, from the top.
		/// </summary>
		public void ForeachLayer(Action<Layer> action)
		{
			foreach (var layer in Layers.Concat(AllObjects().OfType<Layer>()).Distinct().ToArray())
				action(layer);
		}

		public void Foreach(Action<BasicObject> action)
		{
			foreach (var item in AllObjects().ToArray())
				action(item);
		}

		/// <summary>
		/// Finds an object by the names from its layer down, separated by '\'.
		/// </summary>
		public VisualObject FindByPath(string path)
		{
			VisualObject current = null;
			foreach (var part in (path ?? "").Split('\\'))
			{
				var items = current == null ? Layers.Cast<VisualObject>() : current.Childs;
				current = items.FirstOrDefault(l => l.Name == part);
				if (current == null)
					return null;
			}
			return current;
		}

		public VisualObject FindObjectByName(string name)
		{
			return AllObjects().FirstOrDefault(o => o.Name == name);
		}

		/// <summary>
		/// Finds an object by its names from its layer down, separated by '/' or '\'; a path that
		/// starts below the layers starts at the first object of that name.
		/// </summary>
		public VisualObject FindObjectByPath(string path)
		{
			var parts = (path ?? "").Split('/', '\\');
			var current = Layers.FirstOrDefault(l => l.Name == parts[0]) ?? FindObjectByName(parts[0]);
			for (var i = 1; current != null && i < parts.Length; i++)
				current = current.Childs.FirstOrDefault(c => c.Name == parts[i]);
			return current;
		}

		/// <summary>
		/// The behaviours of type T on the scene and its objects.
		/// </summary>
		public IEnumerable<T> FindBehaviors<T>() where T : class
		{
			return new[] { BehaviorInstance }.Concat(AllObjects().Select(o => o.BehaviorInstance)).OfType<T>().ToArray();
		}

		/// <summary>
		/// Where a touch of the platform's touch screen is in the scene.
		/// </summary>
		public Vector2 GetTouchScenePosition(TouchInfo touch)
		{
			var window = new Vector(touch.PercentPosition.x * ViewPortWidth, touch.PercentPosition.y * ViewPortHeight);
			var scene = ApplyedCamera.ViewPortToScene(window);
			return new Vector2(scene.x, scene.y);
		}

		private IEnumerable<BasicBehavior> Behaviors()
		{
			if (BehaviorInstance is BasicBehavior own)
				yield return own;
			foreach (var item in AllObjects().ToArray())
			{
				if (item.BehaviorInstance is BasicBehavior behavior)
					yield return behavior;
			}
		}

		public VisualObject[] FindObjectsByTags(string[] tags)
		{
			return AllObjects().Where(o => tags.Any(o.Tags.Contains)).ToArray();
		}

		/// <summary>
		/// Finds a layer by its names from the top, separated by '/'.
		/// </summary>
		public Layer FindLayerByPath(string path)
		{
			VisualObject current = null;
			foreach (var part in (path ?? "").Split('/'))
			{
				var items = current == null ? Layers.Cast<VisualObject>() : current.Childs;
				current = items.FirstOrDefault(l => l.Name == part);
				if (current == null)
					return null;
			}
			return current as Layer;
		}

		/// <summary>
		/// One frame: behaviours are loaded on their first frame, then updated; then the update
		/// objects run and the bodies move, with the scaled time; then the queued one-time actions.
		/// </summary>
		public virtual void Update(float time)
		{
			var scaled = time * _timeScale;
			LastUpdateTime = scaled;
			foreach (var behavior in Behaviors().ToArray())
			{
				if (!behavior.Loaded)
				{
					behavior.Loaded = true;
					(behavior as ILoadBehavior)?.Load(new LoadArgs { Sender = behavior.SenderObject });
				}
				(behavior as IUpdateBehavior)?.Update(new UpdateArgs { Time = scaled });
				(behavior as IUpdateFrameBehavior)?.UpdateFrame();
			}
			foreach (var item in _updateObjects.ToArray())
			{
				if (_updateObjects.Contains(item))
					item.Update(scaled);
			}
			_world.Step(scaled);
			var actions = _oneTimeActions.ToArray();
			_oneTimeActions.Clear();
			foreach (var action in actions)
				action();
		}

		/// <summary>
		/// Hands a touch to every loaded behaviour that takes touches, unless it is blocked: a Down
		/// first to the handlers of the controls under it (a control that takes it handles it), then Motion to each behaviour, then
		/// AfterMotion; then an Up to the controls under it, and each phase to the GUI areas under it.
		/// </summary>
		public void Motion(MotionArgs e)
		{
			if (_motionBounds != null && e.MotionInfo != null && !_motionBounds.ContainsXY(e.MotionInfo.PositionWindow))
				return;
			var items = AllObjects().ToArray();
			if (e.MotionInfo != null && e.MotionInfo.Type == MotionType.Down)
			{
				foreach (var control in items.OfType<VisualControl>())
				{
					if (control.DownHandler != null && control.UserInteractions && control.Visible && control.GetBounds().ContainsXY(e.MotionInfo.PositionScene))
					{
						// A control that takes the Down handles it.
						control.DownHandler(control, new MotionData { PositionScene = e.MotionInfo.PositionScene });
						e.Handled = true;
					}
				}
			}
			if (BehaviorInstance is BasicBehavior own && own.Loaded)
				(own as IMotionBehavior)?.Motion(e);
			foreach (var item in items)
			{
				if (item.BehaviorInstance is BasicBehavior behavior && behavior.Loaded)
					(behavior as IMotionBehavior)?.Motion(e);
			}
			foreach (var item in items)
			{
				if (item.BehaviorInstance is BasicBehavior behavior && behavior.Loaded)
					(behavior as IAfterMotionBehavior)?.AfterMotion(e);
			}
			if (e.MotionInfo == null)
				return;
			var type = e.MotionInfo.Type;
			var position = e.MotionInfo.PositionScene;
			Drag(type, position);
			foreach (var item in AllObjects().Where(o => o.UserInteractions && o.Visible && o.GetBounds().ContainsXY(position)).ToArray())
			{
				if (item is VisualControl control && type == MotionType.Up)
					control.UpHandler?.Invoke(control, new MotionData { PositionScene = position });
				if (!(item is GuiArea area))
					continue;
				if (type == MotionType.Down)
					area.GuiAreaDownHandler?.Invoke(position);
				else if (type == MotionType.Move)
					area.GuiAreaMoveHandler?.Invoke(position);
				else if (type == MotionType.Up)
					area.GuiAreaUpHandler?.Invoke(position);
			}
		}

		/// <summary>
		/// The scene unloads: its loaded behaviours that ask are told.
		/// </summary>
		public void Unload()
		{
			foreach (var item in new object[] { BehaviorInstance }.Concat(AllObjects().Select(o => o.BehaviorInstance)).OfType<BasicBehavior>().ToArray())
			{
				if (item.Loaded)
					(item as IUnloadBehavior)?.Unload(new LoadArgs { Sender = item.SenderObject });
			}
		}

		/// <summary>
		/// A touch going down on a draggable panel picks it up; moving carries it; lifting drops it:
		/// each receiver named in its data under the touch is offered it first, then the drag ends.
		/// </summary>
		private void Drag(MotionType type, Vector position)
		{
			if (type == MotionType.Down && _dragged == null)
			{
				_dragged = AllObjects().OfType<UIPanel>().LastOrDefault(p => p.Draggable && p.UserInteractions && p.Visible && p.GetBounds().ContainsXY(position));
				_dragFrom = position;
				_dragged?.CallDragHandler(_dragged.DragStartHandler);
			}
			else if (type == MotionType.Move && _dragged != null)
			{
				_dragged.AbsolutePosition += new Vector(position.x - _dragFrom.x, position.y - _dragFrom.y);
				_dragFrom = position;
			}
			else if (type == MotionType.Up && _dragged != null)
			{
				var panel = _dragged;
				_dragged = null;
				var names = (panel.DragReceiversData ?? new object[0]).Cast<dynamic>().Select(r => (string)r.ObjectName).ToArray();
				if (AllObjects().Any(o => names.Contains(o.Name) && o.GetBounds().ContainsXY(position)))
					panel.CallDragHandler(panel.DragHandler);
				panel.CallDragHandler(panel.DragEndHandler);
			}
		}

		/// <summary>
		/// Hands recognised gestures to every loaded behaviour that takes them.
		/// </summary>
		public void Gesture(GestureArgs e)
		{
			foreach (var item in AllObjects().ToArray())
			{
				if (item.BehaviorInstance is BasicBehavior behavior && behavior.Loaded)
					(behavior as IGesturesBehavior)?.Gesture(e);
			}
		}

		/// <summary>
		/// A touch of <paramref name="type"/> at <paramref name="positionWindow"/> (window pixels),
		/// placed in the scene through the camera; the platform's touch screen, if there is one,
		/// holds it from down to up.
		/// </summary>
		public void Motion(MotionType type, Vector positionWindow)
		{
			// The touch screen holds the device's touches once: the GUI scene takes the same touch.
			var touches = this is GuiScene ? null : PlatformFacade.TouchScreen?.Touches;
			if (touches != null && type == MotionType.Down)
				touches.Add(new TouchInfo());
			if (touches != null && touches.Count > 0)
				touches[touches.Count - 1].PercentPosition = new Vector(positionWindow.x / ViewPortWidth, positionWindow.y / ViewPortHeight);
			if (touches != null && touches.Count > 0 && type == MotionType.Up)
				touches.RemoveAt(touches.Count - 1);
			var info = new MotionInfo
			{
				Type = type,
				PositionWindow = positionWindow,
				PositionWindowScaled = positionWindow,
				PositionScene = ApplyedCamera.ViewPortToScene(positionWindow)
			};
			Motion(new MotionArgs { MotionInfo = info, MotionInfos = { info } });
		}

		public class LayersCollection : Collection<Layer>
		{
			private readonly BasicScene _scene;

			public LayersCollection(BasicScene scene)
			{
				_scene = scene;
			}

			protected override void InsertItem(int index, Layer item)
			{
				item.Scene = _scene;
				base.InsertItem(index, item);
			}
		}
	}
}
