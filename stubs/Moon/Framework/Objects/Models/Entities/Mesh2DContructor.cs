// Stand-in for the Moon engine's mesh maker: a quad mesh of an image's size under a parent.
using Moon.Framework.Objects.Models.Abstracts;
using Moon.Framework.Objects.Models.Components;
using Moon.Framework.Objects.Models.Resources;
using Moon.Framework.Platform.Rendering;

namespace Moon.Framework.Objects.Models.Entities
{
	public static class Mesh2DContructor
	{
		public static Mesh2D Create(VisualObject parent, ResourceImage image)
		{
			var mesh = new Mesh2D { Image = new SpriteImageComponent { Image = image } };
			var w = image?.SourceWidth ?? 0;
			var h = image?.SourceHeight ?? 0;
			mesh.SetMeshData(new[]
			{
				new RenderVertexModel(-w / 2, 0, 0, uint.MaxValue, 0, 0),
				new RenderVertexModel(w / 2, 0, 0, uint.MaxValue, 1, 0),
				new RenderVertexModel(-w / 2, h, 0, uint.MaxValue, 0, 1),
				new RenderVertexModel(w / 2, h, 0, uint.MaxValue, 1, 1)
			}, new ushort[] { 0, 1, 2, 1, 3, 2 });
			parent.Childs.Add(mesh);
			return mesh;
		}
	}
}
