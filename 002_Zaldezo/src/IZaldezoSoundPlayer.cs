using Moon.Framework.Objects.Models.Components;
using Moon.Framework.Script;

namespace Zaldezo
{
	public interface IZaldezoSoundPlayer
	{
		/// <summary>
		/// Plays the voice now, over what the player says; <paramref name="scream"/> animates a scream.
		/// </summary>
		ScriptCommandState ForceVoice(SoundComponent component, bool scream);
	}
}
