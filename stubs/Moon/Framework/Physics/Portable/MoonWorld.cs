// Stand-in for the Moon engine's physics world: the bodies of a scene, a step that moves them and
// reports contacts, and ray casts against the fixtures' shapes.
using System;
using System.Collections.Generic;
using System.Linq;
using Moon.Framework.Mathematics;

namespace Moon.Framework.Physics.Portable
{
	public class MoonWorld
	{
		private readonly HashSet<Tuple<MoonFixture, MoonFixture>> _touching = new HashSet<Tuple<MoonFixture, MoonFixture>>();

		public List<MoonBody> Bodies { get; } = new List<MoonBody>();

		public MoonConverter Converter { get; } = new MoonConverter();

		public IEnumerable<MoonFixture> Fixtures => Bodies.SelectMany(b => b.Fixtures);

		public void AddBody(MoonBody body)
		{
			if (!Bodies.Contains(body))
				Bodies.Add(body);
		}

		public void RemoveBody(MoonBody body)
		{
			Bodies.Remove(body);
		}

		/// <summary>
		/// Moves dynamic bodies by their velocity; calls the contact handlers of bodies whose
		/// fixtures start or stop touching, and the contact handler of a sensor when a fixture
		/// enters it.
		/// </summary>
		public void Step(float time)
		{
			foreach (var body in Bodies.Where(b => b.Dynamic).ToArray())
			{
				body.Position += body.LinearVelocity * time;
				body.Rotation += body.AngularVelocity * time;
			}
			var fixtures = Fixtures.ToArray();
			foreach (var a in fixtures)
			{
				foreach (var b in fixtures.Where(f => !f.IsSensor && f.Owner != a.Owner))
				{
					var key = Tuple.Create(a, b);
					var touching = a.Filters(b) && a.Overlaps(b);
					if (touching && _touching.Add(key))
					{
						if (a.IsSensor)
							a.SensorContact?.Invoke(b);
						else
							Bodies.FirstOrDefault(x => x.Fixtures.Contains(a))?.OnCollision?.Invoke(a, b, new MoonContact(a, b));
					}
					else if (!touching && _touching.Remove(key) && !a.IsSensor)
						Bodies.FirstOrDefault(x => x.Fixtures.Contains(a))?.OnSeparation?.Invoke(a, b);
				}
			}
		}

		/// <summary>
		/// Adds to <paramref name="collisions"/> the first point where the segment enters each
		/// fixture of <paramref name="group"/>; a fixture that holds the start of the segment is
		/// not hit.
		/// </summary>
		public void RayCast(Vector from, Vector to, MoonCollisionGroup group, List<MoonCollision> collisions)
		{
			const int steps = 200;
			foreach (var fixture in Fixtures.Where(f => !f.IsSensor && (f.CollisionGroup & group) != 0 && !f.Contains(from)).ToArray())
			{
				for (var i = 0; i <= steps; i++)
				{
					var point = Vector.Lerp(from, to, i / (float)steps);
					if (fixture.Contains(point))
					{
						var outside = Vector.Lerp(from, to, (i - 1) / (float)steps);
						for (var k = 0; k < 12; k++)
						{
							var middle = (outside + point) / 2;
							if (fixture.Contains(middle))
								point = middle;
							else
								outside = middle;
						}
						collisions.Add(new MoonCollision { Fixture = fixture, Position = point, CollisionGroup = fixture.CollisionGroup });
						break;
					}
				}
			}
		}
	}
}
