// Stand-in for the Moon engine's angular joint: it wraps the physics library's joint.
using Moon.Framework.FarseerPhysics.Dynamics;
using Moon.Framework.Mathematics;

namespace Moon.Framework.Physics.Portable
{
	public class MoonAngularJoint
	{
		public MoonAngularJoint(MoonWorld world, MoonBody bodyA, MoonBody bodyB, Vector anchor, float maxAngle)
		{
			World = world;
			Joint = new AngularJoint(bodyA, bodyB, anchor, maxAngle);
		}

		public MoonWorld World { get; private set; }

		public AngularJoint Joint { get; }

		public void Remove()
		{
			World = null;
		}
	}
}
