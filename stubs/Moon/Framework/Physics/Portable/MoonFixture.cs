// Stand-in for the Moon engine's physics fixture: a circle or polygon shape of a body, with its
// category and mask; a sensor fixture only reports overlaps.
using System;
using System.Collections.Generic;
using System.Linq;
using Moon.Framework.Mathematics;
using Moon.Framework.Objects.Models.Abstracts;

namespace Moon.Framework.Physics.Portable
{
	public class MoonFixture
	{
		private static int _nextId;

		public MoonFixture(VisualObject owner, string name, ObjectCategory category, ObjectCategory mask)
		{
			Id = ++_nextId;
			Owner = owner;
			Name = name;
			Category = category;
			Mask = mask;
		}

		public int Id { get; }

		public string Name { get; }

		public VisualObject Owner { get; }

		public ObjectCategory Category { get; set; }

		public ObjectCategory Mask { get; set; }

		public bool IsSensor { get; set; }

		public object UserData { get; set; }

		/// <summary>
		/// For a sensor: called with the fixture that starts to overlap it.
		/// </summary>
		public Action<MoonFixture> SensorContact { get; set; }

		public MoonCollisionGroup CollisionGroup { get; set; }

		/// <summary>
		/// Local shape: a circle when Radius is above 0, else the polygon Vertices.
		/// </summary>
		public Vector Offset { get; set; }

		public float Radius { get; set; }

		public List<Vector> Vertices { get; set; } = new List<Vector>();

		/// <summary>
		/// Whether the two may touch: one of them is on a dynamic body (static bodies never touch
		/// each other), and one's category is in the other's mask.
		/// </summary>
		public bool Filters(MoonFixture other)
		{
			var moving = Owner.PhisicalBody?.Dynamic == true || other.Owner.PhisicalBody?.Dynamic == true;
			return moving && ((Category & other.Mask) != 0 || (other.Category & Mask) != 0);
		}

		public ObjectCategory GetObjectCategory()
		{
			return Category;
		}

		public Vector Center => Owner.GetFullTransform().Transform(Offset);

		public Vector[] WorldVertices()
		{
			var m = Owner.GetFullTransform();
			return Vertices.Select(v => m.Transform(Offset + v)).ToArray();
		}

		/// <summary>
		/// Whether the shapes overlap: circles by distance, polygons by their bounding boxes.
		/// </summary>
		public bool Overlaps(MoonFixture other)
		{
			if (Radius > 0 && other.Radius > 0)
				return (Center - other.Center).GetLengthXY() <= Radius + other.Radius;
			Box(out var min1, out var max1);
			other.Box(out var min2, out var max2);
			return min1.x <= max2.x && min2.x <= max1.x && min1.y <= max2.y && min2.y <= max1.y;
		}

		public bool Contains(Vector point)
		{
			if (Radius > 0)
				return (point - Center).GetLengthXY() <= Radius;
			Box(out var min, out var max);
			return point.x >= min.x && point.x <= max.x && point.y >= min.y && point.y <= max.y;
		}

		private void Box(out Vector min, out Vector max)
		{
			if (Radius > 0)
			{
				min = Center - new Vector(Radius, Radius);
				max = Center + new Vector(Radius, Radius);
				return;
			}
			var points = WorldVertices();
			if (points.Length == 0)
				points = new[] { Center };
			min = new Vector(points.Min(p => p.x), points.Min(p => p.y));
			max = new Vector(points.Max(p => p.x), points.Max(p => p.y));
		}
	}
}
