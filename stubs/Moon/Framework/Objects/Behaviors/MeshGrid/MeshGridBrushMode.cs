// Stand-in for the Moon engine's mesh grid brush modes.
namespace Moon.Framework.Objects.Behaviors.MeshGrid
{
	public enum MeshGridBrushMode
	{
		Brush,
		Eraser
	}
}
