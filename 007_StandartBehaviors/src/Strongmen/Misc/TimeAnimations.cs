/*
 * Moves the scene time scale linearly from From to To over Period, then leaves it at To and
 * unregisters itself. With Period 0, the first update applies To at once.
 */
using Moon.Framework.Objects.Models.Abstracts;
using Moon.Framework.Objects.Models.Scenes;
using Moon.Framework.Objects.Behaviors;

namespace StandartBehaviors.Strongmen.Misc
{
	public class TimeAnimations : BasicObject
	{
		float _time;

        public float Period = 0.5f;

        public float From = 1;

        public float To = 0.1f;

        public BasicScene Scene;

		public override Moon.Framework.Objects.Models.DataPackage Package
		{
			get { return null; }
		}

		public override void Update(float time)
		{
			_time += time / Scene.GetTimeScale();

			if (_time >= Period)
			{
				Scene.SetTimeScale(To);
				Scene.RemoveUpdateObject(this);
			}
			else
			{
				// With From 1, To 0.1, Period 0.5 and _time 0.25, the scale becomes 0.55.
				Scene.SetTimeScale(From + ((To - From) * _time/Period));
			}

			base.Update(time);
		}
	}
}
