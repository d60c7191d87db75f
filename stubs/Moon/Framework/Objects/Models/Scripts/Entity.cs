// Stand-in for the Moon engine's object helpers: fades, and a character talking while its sound plays.
using Moon.Framework.Objects.Models.Abstracts;
using Moon.Framework.Objects.Models.Components;
using Moon.Framework.Objects.Models.Components.Animations;
using Moon.Framework.Script;

namespace Moon.Framework.Objects.Models.Scripts
{
	public static class Entity
	{
		/// <summary>
		/// Fades the object (if any) to <paramref name="alpha"/> over <paramref name="time"/> seconds.
		/// </summary>
		public static ScriptCommandState SetOpacity(VisualObject item, float alpha, float time)
		{
			return item == null ? new ScriptCommandState { IsExecuting = false } : item.SetOpacity(alpha, time);
		}

		/// <summary>
		/// Plays the sound with the talk animation running; completes when the sound has played
		/// (the stand-in's sounds are silent, so at once) and the animation is stopped.
		/// </summary>
		public static ScriptCommandState Talk(SoundComponent sound, SkeletonAnimation talk)
		{
			talk?.Start();
			sound?.Play(false);
			talk?.Stop();
			return new ScriptCommandState { IsExecuting = false };
		}
	}
}
