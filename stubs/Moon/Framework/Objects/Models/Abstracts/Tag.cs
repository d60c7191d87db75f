// Stand-in for the Moon engine's kinds of scene items.
namespace Moon.Framework.Objects.Models.Abstracts
{
	public enum Tag
	{
		None,
		Road
	}
}
