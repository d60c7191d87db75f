// Stand-in for the Moon engine's contact between two fixtures.
using Moon.Framework.Mathematics;

namespace Moon.Framework.Physics.Portable
{
	public class MoonContact
	{
		public MoonContact(MoonFixture fixtureA, MoonFixture fixtureB)
		{
			FixtureA = fixtureA;
			FixtureB = fixtureB;
		}

		public MoonFixture FixtureA { get; }

		public MoonFixture FixtureB { get; }

		public Vector WorldNormal { get; private set; }

		/// <summary>
		/// The normal from B's centre towards A's.
		/// </summary>
		public void CalcWorldNormal()
		{
			WorldNormal = (FixtureA.Center - FixtureB.Center).Normalize();
		}
	}
}
