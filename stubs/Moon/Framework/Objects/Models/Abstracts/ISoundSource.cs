// Stand-in for the Moon engine's sound: no sound is output; it keeps its source and play state.
using Moon.Framework.Objects.Behaviors.States;

namespace Moon.Framework.Objects.Models.Abstracts
{
	public interface ISoundSource
	{
		INamed Source { get; }

		SoundType Type { get; set; }

		bool IsPlaying { get; }

		float Percent { get; set; }

		void Play(bool looped = false);

		void Stop();
	}
}
