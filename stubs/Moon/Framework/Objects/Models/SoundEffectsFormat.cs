// Stand-in for the Moon engine's sound effect formats.
namespace Moon.Framework.Objects.Models
{
	public enum SoundEffectsFormat
	{
		Vorbis
	}
}
