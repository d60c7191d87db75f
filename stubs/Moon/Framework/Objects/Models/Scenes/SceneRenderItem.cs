// Stand-in for the Moon engine's drawable scene item: its vertices and bounds.
using Moon.Framework.Mathematics.Geometry;
using Moon.Framework.Objects.Models.Abstracts;
using Moon.Framework.Platform.Rendering;

namespace Moon.Framework.Objects.Models.Scenes
{
	public class SceneRenderItem : VisualObject, IGeometryItem
	{
		public RenderVertexModel[] RenderVertices { get; set; } = new RenderVertexModel[0];

		public Bounds Bounds
		{
			get
			{
				var bounds = new Bounds();
				foreach (var vertex in RenderVertices)
					bounds.Test(vertex.Position);
				return bounds;
			}
		}
	}
}
