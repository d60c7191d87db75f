// Stand-in for the Moon engine's sound controller: sounds registered by their source object and
// played by it; voices are tracked.
using System.Collections.Generic;
using System.Linq;
using Moon.Framework.Objects.Models.Abstracts;
using Moon.Framework.Script;

namespace Moon.Framework.Objects.Behaviors.States
{
	public class SoundController
	{
		private readonly List<ISoundSource> _sounds = new List<ISoundSource>();

		/// <summary>
		/// Keeps <paramref name="sound"/>, as <paramref name="type"/> when one is given.
		/// </summary>
		public void AddSound(ISoundSource sound, SoundType? type = null)
		{
			if (sound == null)
				return;
			if (type.HasValue)
				sound.Type = type.Value;
			_sounds.Add(sound);
		}

		private ISoundSource Find(INamed source)
		{
			return source == null ? null : _sounds.FirstOrDefault(s => s.Source == source);
		}

		public void PlaySound(INamed source, bool looped = false)
		{
			Find(source)?.Play(looped);
		}

		public void PlayVoice(INamed source)
		{
			foreach (var voice in _sounds.Where(IsVoice))
				voice.Stop();
			Find(source)?.Play(false);
		}

		/// <summary>
		/// Whether a sound of the source named <paramref name="name"/> is kept.
		/// </summary>
		public bool ContainsKey(string name)
		{
			return _sounds.Any(s => s.Source?.Name == name);
		}

		/// <summary>
		/// Plays the voice of the source named <paramref name="name"/> over the others stopped; the
		/// state runs while it plays.
		/// </summary>
		public ScriptCommandState PlayVoice(string name)
		{
			var voice = _sounds.FirstOrDefault(s => s.Source?.Name == name);
			if (voice == null)
				return ScriptCommandState.Empty;
			PlayVoice(voice.Source);
			return new ScriptCommandState { IsExecuting = voice.IsPlaying };
		}

		public void FillActualVoices(List<ISoundSource> voices)
		{
			voices.Clear();
			voices.AddRange(_sounds.Where(s => IsVoice(s) && s.IsPlaying));
		}

		public bool IsAnyVoicePlaying()
		{
			return _sounds.Any(s => IsVoice(s) && s.IsPlaying);
		}

		private static bool IsVoice(ISoundSource sound)
		{
			return sound.Type == SoundType.Voice || sound.Type == SoundType.VoiceLooped;
		}
	}
}
