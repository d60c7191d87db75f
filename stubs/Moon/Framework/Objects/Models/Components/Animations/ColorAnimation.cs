// Stand-in for the Moon engine's colour tween: from the object's colour to a target colour.
using Moon.Framework.Mathematics;

namespace Moon.Framework.Objects.Models.Components.Animations
{
	public class ColorAnimation : BasicAnimation
	{
		private Color _from;
		private Color _to;

		public void SetColor(Color target, float duration)
		{
			_to = target;
			Duration = duration;
		}

		protected override void OnStart()
		{
			_from = Owner.Color;
		}

		protected override void Apply()
		{
			var k = Progress;
			Owner.Color = new Color(Lerp(_from.R, _to.R, k), Lerp(_from.G, _to.G, k), Lerp(_from.B, _to.B, k), Lerp(_from.A, _to.A, k));
		}

		private static byte Lerp(byte a, byte b, float k)
		{
			return (byte)MathF.Round(MathF.Lerp(a, b, k));
		}
	}
}
