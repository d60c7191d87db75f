// Stand-in for the Moon engine's physics library joint between two bodies at an anchor: its
// reaction is how far the bodies have drifted from where the joint holds them, per time step.
using Moon.Framework.FarseerPhysics.Common;
using Moon.Framework.Physics.Portable;

namespace Moon.Framework.FarseerPhysics.Dynamics
{
	public class AngularJoint
	{
		private readonly MoonBody _bodyA;
		private readonly MoonBody _bodyB;
		private readonly Mathematics.Vector _rest;

		public AngularJoint(MoonBody bodyA, MoonBody bodyB, Mathematics.Vector anchor, float maxAngle)
		{
			_bodyA = bodyA;
			_bodyB = bodyB;
			_rest = bodyB.Position - bodyA.Position;
			Anchor = anchor;
			MaxAngle = maxAngle;
		}

		public Mathematics.Vector Anchor { get; }

		public float MaxAngle { get; }

		public Vector2 WorldAnchorA => new Vector2(_bodyA.Position.x, _bodyA.Position.y);

		public Vector2 GetReactionForce(float invDt)
		{
			var drift = _bodyB.Position - _bodyA.Position - _rest;
			return new Vector2(drift.x * invDt, drift.y * invDt);
		}
	}
}
