using System.Collections.Generic;
using System.Linq;
using Moon.Framework.Core;
using Moon.Framework.Mathematics;
using Moon.Framework.Objects.Behaviors;
using Moon.Framework.Objects.Behaviors.CameraController;
using Moon.Framework.Objects.Models.Abstracts;
using Moon.Framework.Objects.Models.Entities;
using Moon.Framework.Objects.Models.Events;
using Moon.Framework.Objects.Models.Scenes;
using Moon.Framework.Objects.Models.Scripting;
using Zaldezo.Common;
using Zaldezo.Scenes;

namespace Zaldezo.Controls
{
	/// <summary>
	/// A lift: a trigger switches it on and off (a manual one moves a stop each time it is
	/// switched); the camera can follow it until it stops.
	/// </summary>
	public abstract class LiftBehaviorBase : ZaldezoAnimatorBehaviorBase<LiftSharedOptions, LiftInternalOptions, LiftAnimatorOptions>, ITriggerBehavior, ICameraTarget
	{
		public bool IsManual
		{
			get { return Options.InternalOptions.Manual; }
		}

		public bool Enabled
		{
			get { return Options.Enabled; }
			set
			{
				if (Options.Enabled == value)
					return;
				Options.Enabled = value;
				if (!IsManual)
					HandleEnabledChanged(value);
			}
		}

		public virtual void HandleEnabledChanged(bool value)
		{
		}

		public virtual bool IsMoving
		{
			get { return false; }
		}

		public Vector[] GetPositions()
		{
			return new[] { Sender.AbsolutePosition };
		}

		/// <summary>
		/// The lift's particles run while it moves.
		/// </summary>
		public void StartEmit()
		{
			foreach (var emitter in Emitters())
				emitter.Restart();
		}

		public void StopEmit()
		{
			foreach (var emitter in Emitters())
				emitter.Stop();
		}

		private IEnumerable<ParticlesEmitter> Emitters()
		{
			return Options.InternalOptions.Particles?.Childs.OfType<ParticlesEmitter>() ?? Enumerable.Empty<ParticlesEmitter>();
		}
	}

	/// <summary>
	/// A lift's options. While the graph is built the lift gets its own node, the car, joined to
	/// the walk node nearest each stop of its path; each frame the car goes where the lift is, and
	/// only the arc of the stop the lift stands at is open, so a player standing on the car rides it.
	/// </summary>
	[GenerateBooster]
	public class LiftSharedOptions : PrefabBehaviorOptions<LiftInternalOptions>, IGraphModifier, ITriggerIndexBehavior
	{
		private readonly List<SceneGraphArc> _stops = new List<SceneGraphArc>();
		private readonly List<Vector> _stopPositions = new List<Vector>();
		private int _index;

		/// <summary>
		/// The spline the lift runs on.
		/// </summary>
		[MoonTypeEditor("VisualObjectName")]
		public string Path { get; set; }

		/// <summary>
		/// The stop the lift starts at.
		/// </summary>
		public int Index { get; set; }

		public bool Enabled { get; set; }

		/// <summary>
		/// Raised when the lift reaches a stop with a player on it ("index": the stop).
		/// </summary>
		public Event MovedToTargetPoint { get; set; }

		/// <summary>
		/// The lift's own graph nodes (its car).
		/// </summary>
		public List<SceneGraphNode> Nodes { get; } = new List<SceneGraphNode>();

		public override void OnSynchronizeOptions(IPrefabContext context)
		{
		}

		public void SetIndex(GameScene scene, string triggerName, int index)
		{
			_index = index;
		}

		public string GetIndexText()
		{
			if (_index == 0)
				return string.Empty;

			return $"<p align='center'>{_index}</p>";
		}

		public ModifierPriority GetModifierProprity()
		{
			return ModifierPriority.Buttons;
		}

		public void ProcessGraph(GraphModifierArgs e)
		{
			Nodes.Clear();
			_stops.Clear();
			_stopPositions.Clear();
			var spline = string.IsNullOrEmpty(Path) ? null : e.Scene.FindObjectByName(Path) as Spline;
			if (spline == null)
				return;

			var path = new Controls.LiftPath(spline, spline.GetFullTransform(true), 0);
			var stops = path.Nodes.Select(n => e.Builder.Graph.FindNearestNode(path.GetNodePosition(n))).ToList();
			var start = System.Math.Max(0, System.Math.Min(Index, path.Nodes.Count - 1));
			var car = new SceneGraphNode(path.GetNodePosition(path.Nodes[start]));
			e.Builder.Graph.Nodes.Add(car);
			Nodes.Add(car);
			for (var i = 0; i < stops.Count; i++)
			{
				if (stops[i] == null)
					continue;
				var arc = e.Builder.Graph.AddArc(car, stops[i], SceneGraphArcType.Walk, this);
				arc.Enabled = i == start;
				_stops.Add(arc);
				_stopPositions.Add(path.GetNodePosition(path.Nodes[i]));
			}
		}

		/// <summary>
		/// Moves the car with the lift and opens the arc to the stop it stands at.
		/// </summary>
		public void HandleNodesConnection(SceneGraph graph)
		{
			if (Nodes.Count == 0 || !(Sender is VisualObject lift))
				return;

			var car = Nodes[0];
			car.Position = new Vector(lift.AbsolutePosition.x, lift.AbsolutePosition.y);
			for (var i = 0; i < _stops.Count; i++)
				_stops[i].Enabled = Vector.EqualXY(_stopPositions[i], car.Position, 1);
		}
	}

	[GenerateBooster]
	public class LiftInternalOptions : PrefabInternalOptions, IAnimatorOptions
	{
		[MoonNativeData(typeof (LiftAnimatorOptions))]
		[MoonTypeEditor("CustomVisualObject")]
		[MoonTypeConverter("CustomObject")]
		public VisualObject Animator { get; set; }

		/// <summary>
		/// A manual lift moves one stop each time it is switched on.
		/// </summary>
		public bool Manual { get; set; }

		[MoonTypeEditor("CustomVisualObject")]
		[MoonTypeConverter("CustomObject")]
		public Mesh2D Arrow { get; set; }

		[MoonTypeEditor("CustomVisualObject")]
		[MoonTypeConverter("CustomObject")]
		public VisualObject Particles { get; set; }

		[MoonTypeEditor("CustomVisualObject")]
		[MoonTypeConverter("CustomObject")]
		public Dummy SoundStart { get; set; }

		[MoonTypeEditor("CustomVisualObject")]
		[MoonTypeConverter("CustomObject")]
		public Dummy SoundFinish { get; set; }

		[MoonTypeEditor("CustomVisualObject")]
		[MoonTypeConverter("CustomObject")]
		public Dummy SoundMove { get; set; }

		[MoonTypeEditor("CustomVisualObject")]
		[MoonTypeConverter("CustomObject")]
		public Dummy SoundEnabled { get; set; }

		/// <summary>
		/// Seconds the lift waits at a stop before it goes on.
		/// </summary>
		public float WaitTime { get; set; }

		/// <summary>
		/// Seconds the lift waits once a player has stepped on.
		/// </summary>
		public float StartWaitTime { get; set; }
	}

	[GenerateBooster]
	public class LiftAnimatorOptions : BasicNativeDataModel
	{
		[MoonTypeConverter("AnimationName")]
		public string Idle { get; set; }

		[MoonTypeConverter("AnimationName")]
		public string Move { get; set; }

		[MoonTypeConverter("AnimationName")]
		public string DisabledIdle { get; set; }

		[MoonTypeConverter("AnimationName")]
		public string DisabledToEnabled { get; set; }

		[MoonTypeConverter("AnimationName")]
		public string EnabledToDisabled { get; set; }
	}
}
