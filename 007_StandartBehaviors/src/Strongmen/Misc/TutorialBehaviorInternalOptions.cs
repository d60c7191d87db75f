/*
 * Per-prefab tutorial settings: the fader, text and tap-help objects that TutorialBehavior shows
 * and hides, the sensor radius, the slowed time scale, and start and finish events that are raised
 * before the shared-options ones.
 */
using Moon.Framework.Core;
using Moon.Framework.Engine.StaticSerialization;
using Moon.Framework.Objects.Models.Abstracts;
using Moon.Framework.Objects.Models.Entities;
using Moon.Framework.Objects.Models.Events;

namespace StandartBehaviors.Strongmen.Misc
{
	[GenerateBooster]
	public class TutorialBehaviorInternalOptions : PrefabInternalOptions
	{
		[MoonTypeEditor("CustomVisualObject")]
		[MoonTypeConverter("CustomObject")]
		public VisualObject Fader { get; set; }

		[MoonTypeEditor("CustomVisualObject")]
		[MoonTypeConverter("CustomObject")]
		public TextItem TextObject { get; set; }

	    [MoonTypeConverter("CustomObject")]
	    [MoonTypeEditor("CustomVisualObject")]
	    public VisualObject RightTapHelp { get; set; }

	    [MoonTypeEditor("CustomVisualObject")]
	    [MoonTypeConverter("CustomObject")]
	    public VisualObject LeftTapHelp { get; set; }

		/// <summary>
		/// Time scale held while the tutorial waits. It also scales the fader's fade-in duration.
		/// </summary>
		private float _slowMotion = 0.1f;

		public float SlowMotion
		{
			get { return _slowMotion; }
			set { _slowMotion = value; }
		}

		public float Radius { get; set; }

		[MoonUrl]
        public Event StartTutorial { get; set; }

        [MoonUrl]
        public Event FinishTutorial { get; set; }
	}
}
