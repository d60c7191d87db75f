// Stand-in for the Moon engine's object metadata that holds a recorded player path.
using Moon.Framework.Objects.Models;

namespace Moon.PlatformSolutions
{
	public class ObjectsMetaDataPlayerPositionData : ObjectsMetaData
	{
		public PlayerPositionData[] Value { get; set; }
	}
}
