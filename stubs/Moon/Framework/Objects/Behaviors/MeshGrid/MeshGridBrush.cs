// Stand-in for the Moon engine's mesh grid brush: its radius in scene units and its hardness (0: the
// strength falls off to the edge, 1: full strength to the edge).
namespace Moon.Framework.Objects.Behaviors.MeshGrid
{
	public class MeshGridBrush
	{
		public float Radius { get; set; }

		public float Hardness { get; set; }
	}
}
