// Stand-in for the Moon engine's sound factory: a silent sound of no length, so it has played
// through as soon as it starts, unless it loops (then it plays until it is stopped).
using System;
using Moon.Framework.Objects.Models.Abstracts;

namespace Moon.Framework.Objects.Behaviors.States
{
	public static class SoundSourceFactory
	{
		/// <summary>
		/// The sound of an object or of a sound component.
		/// </summary>
		public static ISoundSource CreateSoundSource(INamed source, SoundType type = SoundType.Sound)
		{
			return source == null ? null : new SilentSoundSource(source, type);
		}

		/// <summary>
		/// Told of the object of each sound that is played.
		/// </summary>
		public static event Action<INamed> Played;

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

			public float Percent { get; private set; }

			public void Play(bool looped = false)
			{
				IsPlaying = looped;
				Percent = looped ? 0 : 1;
				Played?.Invoke(Source);
			}

			public void Stop()
			{
				IsPlaying = false;
			}
		}
	}
}
