// Stand-in for the Moon engine's maths constants.
namespace Moon.Framework.Mathematics
{
	public static class MathUtils
	{
		public const float PiOver2 = (float)(System.Math.PI / 2);
	}
}
