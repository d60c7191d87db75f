// Stand-in for the Moon engine's sensor: a fixture that is active while a fixture it filters in
// overlaps it; its contact handler is called as such a fixture enters.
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
			fixture.SensorContact = other =>
			{
				if (Enabled)
					Contact?.Invoke(this, new ContactArgs { Fixture = other });
			};
		}

		public MoonWorld World { get; }

		public MoonFixture Fixture { get; }

		public bool Enabled { get; set; } = true;

		public bool ForceActive { get; set; }

		public EventHandler<ContactArgs> Contact { get; set; }

		public bool IsActive => Enabled && (ForceActive || World != null && World.Fixtures.Any(f => !f.IsSensor && f.Owner != Fixture.Owner && Fixture.Filters(f) && Fixture.Overlaps(f)));
	}
}
