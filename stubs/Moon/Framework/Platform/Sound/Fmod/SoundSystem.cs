// Stand-in for the Moon engine's FMOD sound system.
namespace Moon.Framework.Platform.Sound.Fmod
{
	public class SoundSystem
	{
		public static SoundSystem Instance { get; } = new SoundSystem();

		public LowLevelSystem LowLevelSystem { get; } = new LowLevelSystem();
	}
}
