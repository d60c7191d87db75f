// Stand-in for the Moon engine's camera: its position (the object's), its limits and the object it
// follows with an offset.
namespace Moon.Framework.Objects.Models.Abstracts
{
	public class Camera : VisualObject
	{
		public float MinX { get; set; }
		public float MaxX { get; set; }
		public float MinY { get; set; }
		public float MaxY { get; set; }

		public float OriginWidth { get; set; }

		public VisualObject WatchAfter { get; set; }
		public float WatchAfterOffsetX { get; set; }
		public float WatchAfterOffsetY { get; set; }
	}
}
