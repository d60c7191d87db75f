// Stand-in for the Moon engine's sound component of an object: no sound is output; it keeps
// whether it plays, and its native instance once loaded.
using Moon.Framework.Objects.Models.Abstracts;
using Moon.Framework.Platform.Sound;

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
		/// The platform's instance of the sound, made by Load.
		/// </summary>
		public ISoundEffectInstance NativeInstance { get; set; }

		/// <summary>
		/// Silent and of no length: only a looped sound keeps playing.
		/// </summary>
		public void Play(bool looped = false)
		{
			IsPlaying = looped;
		}

		/// <summary>
		/// Stops the sound, fading over <paramref name="fadeTime"/> seconds (silence fades at once).
		/// </summary>
		public void Stop(float fadeTime = 0)
		{
			IsPlaying = false;
		}

		public void Load(LoadArgs e)
		{
			NativeInstance = NativeInstance ?? new SilentInstance(this);
		}

		/// <summary>
		/// The sound played through the component.
		/// </summary>
		private class SilentInstance : ISoundEffectInstance
		{
			private readonly SoundComponent _component;

			public SilentInstance(SoundComponent component)
			{
				_component = component;
			}

			public void Play(bool looped)
			{
				_component.Play(looped);
				Utilities.Log.Instance.Message("sound " + _component.Name + " played");
			}
		}
	}
}
