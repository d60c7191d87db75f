// Stand-in for the Moon engine's sound: no sound is output; it keeps its source, kind and play
// state.
using Moon.Framework.Objects.Behaviors.States;

namespace Moon.Framework.Objects.Models.Abstracts
{
	public interface ISoundSource
	{
		INamed Source { get; }

		SoundType Type { get; set; }

		bool IsPlaying { get; }

		/// <summary>
		/// How much of the sound has played, 0 to 1.
		/// </summary>
		float Percent { get; }

		void Play(bool looped = false);

		void Stop();
	}
}
