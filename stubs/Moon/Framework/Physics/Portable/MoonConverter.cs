// Stand-in for the Moon engine's unit converter between the physics library and the scene (1:1 here).
using Moon.Framework.FarseerPhysics.Common;
using Moon.Framework.Mathematics;
using Vector2 = Moon.Framework.FarseerPhysics.Common.Vector2;

namespace Moon.Framework.Physics.Portable
{
	public class MoonConverter
	{
		public Vector UnScale(FarseerPhysics.Common.Vector2 value)
		{
			return new Vector(value.X, value.Y);
		}
	}
}
