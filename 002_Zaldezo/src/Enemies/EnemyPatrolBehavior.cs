using System.Collections.Generic;
using Moon.Framework.Core;
using Moon.Framework.Mathematics;
using Moon.Framework.Objects;
using Moon.Framework.Objects.Behaviors;
using Moon.Framework.Objects.Models.Abstracts;
using Moon.Framework.Objects.Models.Scenes;
using Zaldezo.Common;

namespace Zaldezo.Enemies
{
	[GenerateBooster]
	public class EnemyPatrolInternalOptions : PrefabInternalOptions
	{
		/// <summary>
		/// How far to each side of its start the enemy walks.
		/// </summary>
		public float Distance { get; set; } = 200;

		public float Velocity { get; set; } = 100;

		/// <summary>
		/// The arcs with a node this near the enemy are blocked to the players.
		/// </summary>
		public float BlockRadius { get; set; } = 60;
	}

	[GenerateBooster]
	public class EnemyPatrolSharedOptions : BasicPrefabBehaviorOptions<EnemyPatrolInternalOptions>
	{
	}

	/// <summary>
	/// An enemy that walks to and fro along its walk; the arcs where it stands are blocked to the
	/// players (SceneGraphArc.BlockedByEnemy).
	/// </summary>
	public class EnemyPatrolBehavior : ZaldezoPrefabBehaviorBase<EnemyPatrolSharedOptions>
	{
		private readonly List<SceneGraphNode> _near = new List<SceneGraphNode>();
		private readonly List<SceneGraphArc> _blocked = new List<SceneGraphArc>();
		private float _startX;
		private float _direction = 1;

		public override void Preload()
		{
			SceneGraphBehavior.EnemyPatrol.Add(this);
		}

		public override void Load(LoadArgs e)
		{
			_startX = Sender.PositionX;
		}

		public override void Update(UpdateArgs e)
		{
			var o = Options.InternalOptions;
			Sender.PositionX += _direction * o.Velocity * e.Time;
			if ((Sender.PositionX - _startX) * _direction >= o.Distance)
			{
				Sender.PositionX = _startX + _direction * o.Distance;
				_direction = -_direction;
			}
			Sender.ScaleX = MathF.Abs(Sender.ScaleX) * _direction;

			foreach (var arc in _blocked)
				arc.BlockedByEnemy = false;
			_blocked.Clear();
			_near.Clear();
			SceneGraph.AddNearNodes(Sender.AbsolutePosition, o.BlockRadius, _near);
			foreach (var node in _near)
			{
				foreach (var arc in node.Arcs)
				{
					arc.BlockedByEnemy = true;
					_blocked.Add(arc);
				}
			}
		}
	}
}
