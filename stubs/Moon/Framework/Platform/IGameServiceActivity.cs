// Stand-in for the Moon engine's marker for the activity it registers as IGameServiceActivity.
namespace Moon.Framework.Platform
{
	public interface IGameServiceActivity
	{
	}
}
