using System.Collections.Generic;
using Moon.Framework.Mathematics;
using Moon.Framework.Objects;
using Moon.Framework.Objects.Models.Abstracts;
using Moon.Framework.Objects.Models.Scenes;

namespace Zaldezo.Controls
{
	/// <summary>
	/// The owls in flight. An owl flies the gun's ballistic trajectory, draws as the gun's owl
	/// object, and crashes (the gun's crash egg and bird) when it comes down on the graph, falls
	/// out of the scene, or a pressure button catches it (Finish).
	/// </summary>
	public class OwlPool
	{
		private const float LifeTime = 10;
		private readonly List<Owl> _owls = new List<Owl>();

		public IOwl SpawnOwl(OvlGunBehavior gun, Vector velocity, Vector start)
		{
			var owl = new Owl(this, gun, velocity, start);
			_owls.Add(owl);
			gun.SceneGraphBehavior.Owls.Add(owl);
			return owl;
		}

		public void Update(UpdateArgs e)
		{
			foreach (var owl in _owls.ToArray())
				owl.Update(e.Time);
		}

		public void DebugRender(EditorRenderArgs e)
		{
			foreach (var owl in _owls)
				e.Canvas.FillArrow(Color.White, owl.Start, owl.GetPosition(), 2);
		}

		private void Remove(Owl owl)
		{
			_owls.Remove(owl);
			owl.Gun.SceneGraphBehavior.Owls.Remove(owl);
		}

		private class Owl : IOwl
		{
			private readonly OwlPool _pool;
			private readonly Vector _velocity;
			private float _time;
			private Vector _position;

			public Owl(OwlPool pool, OvlGunBehavior gun, Vector velocity, Vector start)
			{
				_pool = pool;
				Gun = gun;
				_velocity = velocity;
				Start = start;
				_position = start;
			}

			public OvlGunBehavior Gun { get; }

			public Vector Start { get; }

			public Vector GetPosition()
			{
				return _position;
			}

			public void Update(float time)
			{
				_time += time;
				_position = Start + OvlGunBehavior.GetTrajectoryPoint(_velocity, _time);
				var owl = Gun.Options.InternalOptions.Owl;
				if (owl != null)
				{
					owl.AbsolutePosition = new Vector(_position.x, _position.y, owl.AbsolutePosition.z);
					owl.ColorA = 1;
				}

				var near = new List<Common.SceneGraphNode>();
				if (OvlGunBehavior.GetTrajectoryVelocity(_velocity, _time).y < 0)
					Gun.SceneGraph.AddNearNodes(_position, 30, near);
				if (near.Count > 0 || _time > LifeTime)
					Finish();
			}

			public void Finish()
			{
				_pool.Remove(this);
				if (Gun.Options.InternalOptions.Owl != null)
					Gun.Options.InternalOptions.Owl.ColorA = 0;
				Gun.CrashEgg(_position);
			}
		}
	}
}
