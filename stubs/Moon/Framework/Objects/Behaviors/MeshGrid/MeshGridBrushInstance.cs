// Stand-in for the Moon engine's brush dab: a brush in a mode at a scene point.
using Moon.Framework.Mathematics;

namespace Moon.Framework.Objects.Behaviors.MeshGrid
{
	public class MeshGridBrushInstance
	{
		public MeshGridBrushInstance(MeshGridBrush brush)
		{
			Brush = brush;
		}

		public MeshGridBrush Brush { get; }

		public MeshGridBrushMode Mode { get; set; }

		public Vector2 Position { get; set; }
	}
}
