/*
 * A plain mutable holder for an x, y, z position and a time value, with no behavior.
 */
namespace TorneVio
{
	public class ReboundPoint
	{
		public float x { get; set; }

		public float y { get; set; }

		public float z { get; set; }

		public float time { get; set; }
	}
}
