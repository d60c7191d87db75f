// Stand-in for the Moon engine's skeleton animation data.
namespace Moon.Framework.Platform.Spine
{
	public interface ISpineAnimation
	{
		/// <summary>
		/// Length in seconds.
		/// </summary>
		float Duration { get; }
	}
}
