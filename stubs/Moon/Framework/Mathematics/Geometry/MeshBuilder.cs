// Stand-in for the Moon engine's mesh builder: quads along segments.
using System.Collections.Generic;
using Moon.Framework.Objects.Models.Entities;
using Moon.Framework.Platform.Rendering;

namespace Moon.Framework.Mathematics.Geometry
{
	public class MeshBuilder
	{
		private readonly List<RenderVertexModel> _vertices = new List<RenderVertexModel>();
		private readonly List<ushort> _indices = new List<ushort>();

		/// <summary>
		/// The four corners of a segment from <paramref name="a"/> to <paramref name="b"/>,
		/// <paramref name="startWidth"/> wide at a and <paramref name="endWidth"/> at b.
		/// </summary>
		public static Vector[] CreateSegment(Vector a, Vector b, float startWidth, float endWidth, float middleWidth)
		{
			var normal = Vector.Rotate((b - a).Normalize(), MathF.PIOver2);
			return new[] { a - normal * (startWidth / 2), b - normal * (endWidth / 2), b + normal * (endWidth / 2), a + normal * (startWidth / 2) };
		}

		public void AddSegment(Vector a, Vector b, float width, float height)
		{
			var first = (ushort)_vertices.Count;
			var corners = CreateSegment(a, b, height, height, height);
			_vertices.Add(new RenderVertexModel(corners[0], uint.MaxValue, 0, 0));
			_vertices.Add(new RenderVertexModel(corners[1], uint.MaxValue, 1, 0));
			_vertices.Add(new RenderVertexModel(corners[3], uint.MaxValue, 0, 1));
			_vertices.Add(new RenderVertexModel(corners[2], uint.MaxValue, 1, 1));
			foreach (var i in new ushort[] { 0, 1, 2, 1, 3, 2 })
				_indices.Add((ushort)(first + i));
		}

		public void Apply(Mesh2D mesh)
		{
			mesh.SetMeshData(_vertices.ToArray(), _indices.ToArray());
		}
	}
}
