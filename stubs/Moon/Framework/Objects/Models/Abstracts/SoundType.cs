// Stand-in for the Moon engine's sound kinds.
namespace Moon.Framework.Objects.Models.Abstracts
{
	public enum SoundType
	{
		Sound,
		Music,
		FX,
		Voice,
		VoiceLooped,
		Repeated,
		Effect
	}
}
