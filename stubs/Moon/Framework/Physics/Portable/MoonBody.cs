// Stand-in for the Moon engine's physics body: it keeps what is set on it, and a dynamic body moves
// by its velocity each step; contact handlers are called as fixtures start and stop touching.
using System.Collections.Generic;
using Moon.Framework.Mathematics;
using Moon.Framework.Objects.Models.Abstracts;

namespace Moon.Framework.Physics.Portable
{
	public delegate bool CollisionEventHandler(MoonFixture fixtureA, MoonFixture fixtureB, MoonContact contact);

	public delegate void SeparationEventHandler(MoonFixture fixtureA, MoonFixture fixtureB);

	public class MoonBody
	{
		public MoonBody(VisualObject owner)
		{
			Owner = owner;
			Body = new FarseerPhysics.Dynamics.Body(this);
		}

		public FarseerPhysics.Dynamics.Body Body { get; }

		public MoonFixedJoint AddFixedJoint(float maxForce)
		{
			return new MoonFixedJoint(this, maxForce);
		}

		public VisualObject Owner { get; }

		public List<MoonFixture> Fixtures { get; } = new List<MoonFixture>();

		public bool Dynamic { get; set; }

		public Vector LinearVelocity { get; set; }

		public float LinearVelocityX
		{
			get => LinearVelocity.x;
			set => LinearVelocity = new Vector(value, LinearVelocity.y, LinearVelocity.z);
		}

		public float LinearVelocityY
		{
			get => LinearVelocity.y;
			set => LinearVelocity = new Vector(LinearVelocity.x, value, LinearVelocity.z);
		}

		public float AngularVelocity { get; set; }

		public Vector Position
		{
			get => Owner.AbsolutePosition;
			set => Owner.AbsolutePosition = value;
		}

		public float Rotation
		{
			get => Owner.Rotation;
			set => Owner.Rotation = value;
		}

		public CollisionEventHandler OnCollision { get; set; }

		public SeparationEventHandler OnSeparation { get; set; }
	}
}
