/*
 * Places one indicator at a node, shifted by Config.YOffset and, for a remote target, also by the
 * remote offsets. It starts transparent and fades in during each Update until Hide; before Load,
 * Show does nothing and nothing is shown.
 */
using Moon.Framework.Mathematics;
using Moon.Framework.Objects.Models.Abstracts;

namespace Zaldezo.PlayersIndicators
{
	/// <summary>
	/// The marker on the node a player walks to; it fades in where it is shown.
	/// </summary>
	public class TargetVisualizer
	{
		/// <summary>
		/// Alpha gained per unit of time: at 5 the marker is opaque after 0.2 units.
		/// </summary>
		private const float FadeVelocity = 5;
		private VisualObject _indicator;
		private bool _shown;

		public IndicatorConfig Config { get; } = new IndicatorConfig();

		public void Load(VisualObject indicator)
		{
			_indicator = indicator;
			_indicator.Visible = false;
		}

		public void Show(Vector position, bool remote)
		{
			if (_indicator == null)
				return;
			var offset = remote ? new Vector(Config.RemoteXOffset, Config.RemoteYOffset) : Vector.Empty;
			_indicator.PositionX = position.x + offset.x;
			_indicator.PositionY = position.y + Config.YOffset + offset.y;
			_indicator.ColorA = 0;
			_indicator.Visible = true;
			_shown = true;
		}

		public void Hide()
		{
			_shown = false;
			if (_indicator != null)
				_indicator.Visible = false;
		}

		public void Update(float time)
		{
			if (_shown)
				_indicator.ColorA = MathF.Saturate(_indicator.ColorA + time * FadeVelocity);
		}
	}
}
