// Stand-in for the Moon engine's marker for the activity it registers as IUIActivity.
namespace Moon.Framework.Platform
{
	public interface IUIActivity
	{
	}
}
