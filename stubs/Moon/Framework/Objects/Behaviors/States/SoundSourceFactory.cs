// Stand-in for the Moon engine's sound factory: a silent sound that records its play state.
using Moon.Framework.Objects.Models.Abstracts;

namespace Moon.Framework.Objects.Behaviors.States
{
	public static class SoundSourceFactory
	{
		public static ISoundSource CreateSoundSource(VisualObject source, SoundType type = SoundType.Sound)
		{
			return source == null ? null : new SilentSoundSource(source, type);
		}

		private class SilentSoundSource : ISoundSource
		{
			public SilentSoundSource(INamed source, SoundType type)
			{
				Source = source;
				Type = type;
			}

			public INamed Source { get; }

			public SoundType Type { get; set; }

			public bool IsPlaying { get; private set; }

			public float Percent { get; set; }

			public void Play(bool looped = false)
			{
				IsPlaying = true;
			}

			public void Stop()
			{
				IsPlaying = false;
			}
		}
	}
}
