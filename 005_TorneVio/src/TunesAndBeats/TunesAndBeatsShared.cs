/*
 * Names of two objects that TunesAndBeatsScene looks up on load: MainQuest, which holds the sound
 * buttons, and SoundSource, the dummy cloned for sound instances.
 */
using Moon.Framework.Core;
using Moon.Framework.Objects.Models.Abstracts;

namespace TorneVio.TunesAndBeats
{
	[GenerateBooster]
	public class TunesAndBeatsShared : BehaviorOptions
	{
		private string mainQuest;
		[MoonTypeEditor("VisualObjectName")]
		public string MainQuest { get { return mainQuest; } }

		private string soundSource;
		[MoonTypeEditor("VisualObjectName")]
		public string SoundSource { get { return soundSource; } }
	}
}
