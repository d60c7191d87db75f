using System;
using System.Collections.Generic;
using System.Linq;
using Moon.Framework.Mathematics;
using Moon.Framework.Objects.Models.Entities.GraphObjects.Graph;

namespace Zaldezo.Common
{
	/// <summary>
	/// Moves a player node to node along a path of the scene graph. The speed is the way left to
	/// go (units a second), never under MinVelocity, so a long walk runs and slows down near its
	/// end. A new path can be given only while the mover stands on a node: the mover offers it on
	/// every node it reaches, and on every frame while it stands.
	/// </summary>
	public class GraphMover
	{
		private readonly SceneGraph _graph;
		private readonly IGraphPositionChangedNotifier _notifier;
		private readonly List<SceneGraphNode> _path = new List<SceneGraphNode>();
		private SceneGraphNode _node;
		private Vector _position;
		private float _wayDistance;
		private bool _arriving;
		private Action _finish;
		private Action _compleate;

		public GraphMover(SceneGraph graph, SceneGraphNode node, IGraphPositionChangedNotifier notifier)
		{
			_graph = graph;
			_node = node;
			_position = node.Position;
			_notifier = notifier;
		}

		public float MinVelocity { get; set; } = 150;

		/// <summary>
		/// Units a second; negative while the mover goes left.
		/// </summary>
		public float CurrentVelocity { get; private set; }

		/// <summary>
		/// The points of the path being walked, from the node it started on.
		/// </summary>
		public List<Vector> WayPath { get; } = new List<Vector>();

		public bool IsMoving
		{
			get { return _path.Count > 0; }
		}

		public Vector GetPosition()
		{
			return _position;
		}

		/// <summary>
		/// Walks the tree's way from its root (the node the mover stands on) to
		/// <paramref name="target"/>; the actions given for the former path are dropped.
		/// </summary>
		public void SetPath(GraphTreeNode target)
		{
			_finish = null;
			_compleate = null;
			_path.Clear();
			_path.AddRange(target.GetPathFromRoot().Select(n => (SceneGraphNode) n.Node).SkipWhile(n => n == _node));
			WayPath.Clear();
			WayPath.Add(_node.Position);
			WayPath.AddRange(_path.Select(n => n.Position));
			_wayDistance = 0;
			_arriving = true;
			if (_path.Count > 0)
				Notify(_node, _path[0]);
		}

		/// <summary>
		/// Runs once the mover arrives at the end of the path it was given.
		/// </summary>
		public void SetFinishAction(Action finish)
		{
			_finish = finish;
		}

		/// <summary>
		/// Runs once the mover stops, at the end of its path or cut short.
		/// </summary>
		public void SetCompleateMove(Action compleate)
		{
			_compleate = compleate;
		}

		/// <summary>
		/// Stops the mover on <paramref name="node"/>, where it stands; its finish action does not run.
		/// </summary>
		public void TerminatePath(SceneGraphNode node)
		{
			_path.Clear();
			_node = node;
			_position = node.Position;
			_finish = null;
			_arriving = false;
			CurrentVelocity = 0;
			var compleate = _compleate;
			_compleate = null;
			compleate?.Invoke();
		}

		public void Update(float time)
		{
			if (_path.Count == 0)
			{
				// A standing player rides the node he stands on (a lift's car).
				_position = _node.Position;
				CurrentVelocity = 0;
				Arrive();
				_notifier.AllowChangePath();
				return;
			}

			var speed = Math.Max(MinVelocity, GetWayLeft());
			var step = speed * time;
			var direction = _path[0].Position.x - _position.x;
			while (step > 0 && _path.Count > 0)
			{
				var next = _path[0];
				var way = next.Position - _position;
				var distance = way.GetLengthXY();
				if (distance > step)
				{
					_position += way * (step / distance);
					_wayDistance += step;
					break;
				}

				_position = next.Position;
				_wayDistance += distance;
				step -= distance;
				_node = next;
				_path.RemoveAt(0);
				Notify(next, _path.Count > 0 ? _path[0] : next);
				if (_path.Count == 0)
					Arrive();
				else
					_notifier.AllowChangePath();
			}

			CurrentVelocity = direction < 0 ? -speed : speed;
		}

		private float GetWayLeft()
		{
			float way = 0;
			var from = _position;
			foreach (var node in _path)
			{
				way += (node.Position - from).GetLengthXY();
				from = node.Position;
			}
			return way;
		}

		private void Notify(SceneGraphNode prev, SceneGraphNode next)
		{
			_notifier.PositionChanged(new GraphPositionChangedArgs
			{
				PrevNode = prev,
				NextNode = next,
				ActualArc = prev == next ? null : _graph.FindArc(prev, next),
				WayDistance = _wayDistance
			});
		}

		private void Arrive()
		{
			if (!_arriving)
				return;
			_arriving = false;
			var finish = _finish;
			var compleate = _compleate;
			_finish = null;
			_compleate = null;
			finish?.Invoke();
			compleate?.Invoke();
		}
	}
}
