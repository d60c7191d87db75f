// Stand-in for the Moon engine's scale tween: from the object's scale to a target scale.
using Moon.Framework.Mathematics;

namespace Moon.Framework.Objects.Models.Components.Animations
{
	public class ScaleAnimation : BasicAnimation
	{
		private Vector _from;
		private Vector _to;

		/// <summary>
		/// Whether the tween runs while its object is hidden; nothing is drawn here, so it always runs.
		/// </summary>
		public bool UpdateInvisible { get; set; }

		public void SetScale(Vector target, float duration)
		{
			_to = target;
			Duration = duration;
		}

		protected override void OnStart()
		{
			_from = Owner.Transform.Scale;
		}

		protected override void Apply()
		{
			Owner.Transform.Scale = Vector.Lerp(_from, _to, Progress);
		}
	}
}
