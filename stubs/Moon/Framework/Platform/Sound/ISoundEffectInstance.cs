// Stand-in for the Moon engine's native sound instance.
namespace Moon.Framework.Platform.Sound
{
	public interface ISoundEffectInstance
	{
		void Play(bool looped);
	}
}
