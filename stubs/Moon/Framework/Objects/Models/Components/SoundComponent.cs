// Stand-in for the Moon engine's sound component of an object: no sound is output; it keeps
// whether it plays.
using Moon.Framework.Objects.Models.Abstracts;

namespace Moon.Framework.Objects.Models.Components
{
	public class SoundComponent : BasicComponent, INamed
	{
		public bool IsPlaying { get; private set; }

		public void Play()
		{
			Play(false);
		}

		/// <summary>
		/// Silent and of no length: only a looped sound keeps playing.
		/// </summary>
		public void Play(bool looped)
		{
			IsPlaying = looped;
		}

		/// <summary>
		/// Stops the sound, fading over <paramref name="fadeTime"/> seconds (silence fades at once).
		/// </summary>
		public void Stop(float fadeTime)
		{
			IsPlaying = false;
		}
	}
}
