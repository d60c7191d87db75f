// Stand-in for the Moon engine's fixture component of an object: the physics fixture, by name.
using Moon.Framework.Physics.Portable;

namespace Moon.Framework.Objects.Models.Components.Physics
{
	public class Fixture : BasicComponent
	{
		public MoonFixture PhysicsFixture { get; set; }

		public float Bonce { get; set; }

		public float Friction { get; set; }
	}
}
