// Stand-in for the Moon engine's ray-cast hit.
using Moon.Framework.Mathematics;

namespace Moon.Framework.Physics.Portable
{
	public class MoonCollision
	{
		public MoonFixture Fixture { get; set; }

		public Vector Position { get; set; }

		public MoonCollisionGroup CollisionGroup { get; set; }
	}
}
