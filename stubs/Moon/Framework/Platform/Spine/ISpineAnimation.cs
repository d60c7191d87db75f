// Stand-in for the Moon engine's skeleton animation data.
namespace Moon.Framework.Platform.Spine
{
	public interface ISpineAnimation
	{
	}
}
