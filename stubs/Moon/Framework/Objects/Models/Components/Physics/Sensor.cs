// Stand-in for the Moon engine's sensor: a fixture that is active while a fixture of its mask
// overlaps it.
using System;
using System.Linq;
using Moon.Framework.Physics.Portable;

namespace Moon.Framework.Objects.Models.Components.Physics
{
	public class Sensor : BasicComponent
	{
		public Sensor(MoonWorld world, MoonFixture fixture)
		{
			World = world;
			Fixture = fixture;
			Name = fixture.Name;
			fixture.IsSensor = true;
		}

		public MoonWorld World { get; }

		public MoonFixture Fixture { get; }

		public bool Enabled { get; set; } = true;

		public bool ForceActive { get; set; }

		public EventHandler<ContactArgs> Contact { get; set; }

		public bool IsActive
		{
			get
			{
				if (!Enabled)
					return false;
				if (ForceActive)
					return true;
				var other = World?.Fixtures.FirstOrDefault(f => !f.IsSensor && f.Owner != Fixture.Owner && Fixture.Filters(f) && Fixture.Overlaps(f));
				if (other != null)
					Contact?.Invoke(this, new ContactArgs { Fixture = other });
				return other != null;
			}
		}
	}
}
