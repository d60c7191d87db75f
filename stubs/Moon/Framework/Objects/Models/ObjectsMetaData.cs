// Stand-in for the Moon engine's metadata of an object.
namespace Moon.Framework.Objects.Models
{
	public class ObjectsMetaData
	{
	}
}
