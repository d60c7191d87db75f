// Stand-in for the Moon engine's sound kinds.
namespace Moon.Framework.Objects.Behaviors.States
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
