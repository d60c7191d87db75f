// Stand-in for the Moon engine's data package: what the engine has loaded for a game.
namespace Moon.Framework.Objects.Models
{
	public class DataPackage
	{
	}
}
