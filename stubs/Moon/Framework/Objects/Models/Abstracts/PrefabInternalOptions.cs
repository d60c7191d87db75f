// Stand-in for the Moon engine's base of a prefab's internal options.
namespace Moon.Framework.Objects.Models.Abstracts
{
	public class PrefabInternalOptions
	{
	}
}
