// Stand-in for the Moon engine's base of a behaviour's options.
namespace Moon.Framework.Objects.Models.Abstracts
{
	public class BehaviorOptions
	{
	}
}
