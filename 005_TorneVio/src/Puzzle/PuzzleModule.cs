/*
 * On load, gives its 2D mesh a fixed index array over a 20-slot vertex array and passes both to
 * the mesh in one call. Update does nothing.
 */
using Moon.Framework;
using Moon.Framework.Objects;
using Moon.Framework.Objects.Models.Abstracts;
using Moon.Framework.Objects.Models.Entities;
using Moon.Framework.Objects.Models.Scenes;
using Moon.Framework.Objects.Models.Scripting;
using Moon.Framework.Platform.Rendering;

namespace TorneVio.Puzzle
{
	public class PuzzleModule : Behavior<Mesh2D, PuzzleModuleShared>, ILoadBehavior, IUpdateBehavior
	{
		private RenderVertexModel[] vertices;

		private ushort[] indexes;

		public void Load(LoadArgs e)
		{
			// Twenty slots, so the highest index used below, 19, still addresses a slot.
			vertices = new RenderVertexModel[20];
			indexes = new ushort[]
			{
				0,
				1,
				19,
				1,
				2,
				3,
				1,
				3,
				4,
				1,
				4,
				7,
				1,
				7,
				19,
				7,
				13,
				19,
				13,
				16,
				19,
				19,
				16,
				18,
				16,
				17,
				18,
				4,
				5,
				6,
				4,
				6,
				7,
				7,
				8,
				12,
				7,
				12,
				13,
				8,
				9,
				12,
				9,
				10,
				12,
				10,
				11,
				12,
				13,
				14,
				16,
				14,
				15,
				16
			};
			// Runs only after both arrays are built, so the mesh receives the complete index list.
			this.Sender.SetMeshData(this.vertices, this.indexes);
		}

		public void Update(UpdateArgs e)
		{
		}
	}
}
