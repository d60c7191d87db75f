// Stand-in for the Moon engine's named item.
namespace Moon.Framework.Objects.Models.Abstracts
{
	public interface INamed
	{
		string Name { get; }
	}
}
