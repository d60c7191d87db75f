// Stand-in for the Moon engine's sound component of an object: no sound is output; it keeps
// whether it plays.
namespace Moon.Framework.Objects.Models.Components
{
	public class SoundComponent : BasicComponent
	{
		public bool IsPlaying { get; private set; }

		/// <summary>
		/// Silent and of no length: only a looped sound keeps playing.
		/// </summary>
		public void Play(bool looped = false)
		{
			IsPlaying = looped;
		}
	}
}
