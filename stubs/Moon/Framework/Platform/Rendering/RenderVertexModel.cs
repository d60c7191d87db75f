// Stand-in for the Moon engine's mesh vertex: position, colour and texture coordinates.
using Moon.Framework.Mathematics;

namespace Moon.Framework.Platform.Rendering
{
	public struct RenderVertexModel
	{
		public Vector Position;
		public uint Color;
		public float U;
		public float V;

		public RenderVertexModel(float x, float y, float z, uint color, float u, float v)
			: this(new Vector(x, y, z), color, u, v)
		{
		}

		public RenderVertexModel(Vector position, uint color, float u, float v)
		{
			Position = position;
			Color = color;
			U = u;
			V = v;
		}
	}
}
