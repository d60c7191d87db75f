// Stand-in for the Moon engine's 2D mesh: nothing is drawn; it keeps its vertices, indices and
// image.
using Moon.Framework.Objects.Models.Abstracts;
using Moon.Framework.Objects.Models.Components;
using Moon.Framework.Platform.Rendering;

namespace Moon.Framework.Objects.Models.Entities
{
	public class Mesh2D : VisualObject
	{
		public RenderVertexModel[] Vertices { get; private set; } = new RenderVertexModel[0];

		public ushort[] Indices { get; private set; } = new ushort[0];

		public SpriteImageComponent Image { get; set; }

		public bool IgnoreLighting { get; set; }

		public float PivotX { get; set; }

		public float PivotY { get; set; }

		public float PivotZ { get; set; }

		public void SetMeshData(RenderVertexModel[] vertices, ushort[] indices)
		{
			Vertices = vertices;
			Indices = indices;
		}
	}
}
