// Stand-in for the Moon engine's canvas geometry: the vertex type of solid meshes.
namespace Moon.Framework.Objects
{
	public static class GraphicsCanvas
	{
		public struct SolidVertex
		{
		}
	}
}
