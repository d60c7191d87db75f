// Stand-in for the Moon engine's mesh sprite: nothing is drawn; its geometry is its Width by Height
// rectangle, and it keeps the mesh that overrides its own.
using Moon.Framework.Mathematics;
using Moon.Framework.Objects.Models.Abstracts;
using Moon.Framework.Platform.Rendering;

namespace Moon.Framework.Objects.Models.Entities
{
	public class MeshSpriteItem : VisualObject
	{
		/// <summary>
		/// Meshes drawn in place of the sprite's own, if set.
		/// </summary>
		public RenderVertexModel[][] OverrideMesh { get; set; }

		/// <summary>
		/// Whether the scene point lies on the sprite's geometry.
		/// </summary>
		public bool GeometryContains(Vector2 point)
		{
			var local = GetFullTransform().Inverse().Transform(new Vector(point.x, point.y));
			return System.Math.Abs(local.x) <= Width / 2 && System.Math.Abs(local.y) <= Height / 2;
		}
	}
}
