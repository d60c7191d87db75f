// Stand-in for the Moon engine's physics library body under an engine body: a force changes its
// velocity.
using Moon.Framework.Mathematics;
using Moon.Framework.Physics.Portable;

namespace Moon.Framework.FarseerPhysics.Dynamics
{
	public class Body
	{
		private readonly MoonBody _owner;

		public Body(MoonBody owner)
		{
			_owner = owner;
		}

		public float Mass { get; set; } = 1;

		public void ApplyForce(Vector force)
		{
			_owner.LinearVelocity += force / Mass;
		}
	}
}
