// Stand-in for the Moon engine's marker for the activity it registers as IApplicationActivity.
namespace Moon.Framework.Platform
{
	public interface IApplicationActivity
	{
	}
}
