using Moon.Framework.Core;
using Moon.Framework.Objects;
using Moon.Framework.Objects.Behaviors;
using Moon.Framework.Objects.Models.Abstracts;
using Moon.Framework.Objects.Models.Scenes;

namespace Zaldezo.Npc
{
	[GenerateBooster]
	public class VasilisaInternalOptions : PrefabInternalOptions
	{
		/// <summary>
		/// Seconds she takes to fade out.
		/// </summary>
		public float DisappearDuration { get; set; } = 0.5f;
	}

	[GenerateBooster]
	public class VasilisaSharedOptions : BasicPrefabBehaviorOptions<VasilisaInternalOptions>
	{
	}

	/// <summary>
	/// Vasilisa, whom the heroes come to rescue: the scripts make her disappear (she fades out) or
	/// rescue her.
	/// </summary>
	public class VasilisaBehavior : ZaldezoPrefabBehaviorBase<VasilisaSharedOptions>
	{
		private bool _disappearing;

		public bool Rescued { get; private set; }

		public override void Load(LoadArgs e)
		{
			SceneGraphBehavior.Vasilisa = this;
		}

		public void Disappear()
		{
			_disappearing = true;
		}

		public void Rescue()
		{
			Rescued = true;
		}

		public override void Update(UpdateArgs e)
		{
			if (!_disappearing || !Sender.Visible)
				return;

			var duration = Options.InternalOptions.DisappearDuration;
			Sender.ColorA = duration > 0 ? Sender.ColorA - e.Time / duration : 0;
			if (Sender.ColorA <= 0)
			{
				Sender.ColorA = 0;
				Sender.Visible = false;
			}
		}
	}
}
