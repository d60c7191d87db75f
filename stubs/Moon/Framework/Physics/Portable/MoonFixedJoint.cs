// Stand-in for the Moon engine's fixed joint: it holds its body at the position that is set.
using Moon.Framework.Mathematics;

namespace Moon.Framework.Physics.Portable
{
	public class MoonFixedJoint
	{
		public MoonFixedJoint(MoonBody body, float maxForce)
		{
			Body = body;
			MaxForce = maxForce;
		}

		public MoonBody Body { get; private set; }

		public float MaxForce { get; }

		public void SetPosition(Vector position)
		{
			if (Body != null)
				Body.Position = position;
		}

		public void Remove()
		{
			Body = null;
		}
	}
}
