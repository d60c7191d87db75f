// Stand-in for the Moon engine's game, as a service.
namespace Moon.Framework.Objects
{
	public interface IGame
	{
	}
}
