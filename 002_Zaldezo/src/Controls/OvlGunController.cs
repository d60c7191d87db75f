using Moon.Framework.Objects.Behaviors.States;

namespace Zaldezo.Controls
{
	/// <summary>
	/// The owl gun's sounds; the gun has no animation states of its own.
	/// </summary>
	public class OvlGunController : AnimationStateController<OvlGunBehavior>
	{
		public OvlGunController(OvlGunBehavior behavior, bool forceLazy)
			: base(behavior, forceLazy)
		{
		}
	}
}
