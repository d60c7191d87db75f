/*
 * Shows one indicator at a point, raised by Config.YOffset and fully opaque, then fades it in
 * Update and hides it once alpha reaches zero. Load must come first, and until it does Show, Hide
 * and Update do nothing.
 */
using Moon.Framework.Mathematics;
using Moon.Framework.Objects.Models.Abstracts;

namespace Zaldezo.PlayersIndicators
{
	/// <summary>
	/// The mark where a tap can't be reached; it fades out after it is shown.
	/// </summary>
	public class CancelVisualizer
	{
		/// <summary>
		/// Alpha lost per unit of time: at 1, four Update calls of 0.25 each take the mark from
		/// opaque to hidden.
		/// </summary>
		private const float FadeVelocity = 1;
		private VisualObject _indicator;

		public IndicatorConfig Config { get; } = new IndicatorConfig();

		public void Load(VisualObject indicator)
		{
			_indicator = indicator;
			_indicator.Visible = false;
		}

		public void Show(Vector position)
		{
			if (_indicator == null)
				return;
			_indicator.PositionX = position.x;
			_indicator.PositionY = position.y + Config.YOffset;
			_indicator.ColorA = 1;
			_indicator.Visible = true;
		}

		public void Hide()
		{
			if (_indicator != null)
				_indicator.Visible = false;
		}

		public void Update(float time)
		{
			if (_indicator == null || !_indicator.Visible)
				return;
			_indicator.ColorA = MathF.Saturate(_indicator.ColorA - time * FadeVelocity);
			if (_indicator.ColorA <= 0)
				_indicator.Visible = false;
		}
	}
}
