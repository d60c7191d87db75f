// Stand-in for the Moon engine's batcher: the index pattern of quads.
namespace Moon.Framework.Engine.Graphics.Batcher.Indexer
{
	public static class Quads
	{
		/// <summary>
		/// Writes two triangles for each four vertices, from <paramref name="start"/> in
		/// <paramref name="indices"/>.
		/// </summary>
		public static void DoIndexing(ushort[] indices, int start, int vertexCount, int firstVertex)
		{
			for (var q = 0; q < vertexCount / 4; q++)
			{
				var v = firstVertex + q * 4;
				var i = start + q * 6;
				indices[i] = (ushort)v;
				indices[i + 1] = (ushort)(v + 1);
				indices[i + 2] = (ushort)(v + 2);
				indices[i + 3] = (ushort)(v + 1);
				indices[i + 4] = (ushort)(v + 3);
				indices[i + 5] = (ushort)(v + 2);
			}
		}

		/// <summary>
		/// The indices of two triangles for each four of <paramref name="vertexCount"/> vertices.
		/// </summary>
		public static ushort[] CreateIndices(int vertexCount)
		{
			var indices = new ushort[vertexCount / 4 * 6];
			DoIndexing(indices, 0, vertexCount, 0);
			return indices;
		}
	}
}
