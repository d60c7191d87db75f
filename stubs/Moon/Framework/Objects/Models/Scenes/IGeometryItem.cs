// Stand-in for the Moon engine's static geometry that the renderer keeps in its tree.
using Moon.Framework.Platform.Rendering;

namespace Moon.Framework.Objects.Models.Scenes
{
	public interface IGeometryItem
	{
		RenderVertexModel[] RenderVertices { get; }
	}
}
