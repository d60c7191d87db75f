/*
 * Plays a named voice and returns the script state that tracks it.
 */
using Moon.Framework.Script;

namespace Zaldezo
{
	public interface IVoicePlayer
	{
		ScriptCommandState PlayVoice(string soundName);
	}
}
