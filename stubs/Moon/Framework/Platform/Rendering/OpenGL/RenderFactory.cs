// Stand-in for the Moon engine's OpenGL renderer factory: whether scenes are lit.
namespace Moon.Framework.Platform.Rendering.OpenGL
{
	public static class RenderFactory
	{
		public static bool UseLighting { get; set; }
	}
}
